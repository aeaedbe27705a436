/*
 * Breadth-first search from beginNode over each node's Neighbours, where closeNodes serves both as
 * the queue, walked by index i, and as the record of expanded nodes. The returned start node leads
 * along Next to endNode, or keeps Next null if endNode is never reached.
 */
using System.Collections.Generic;

namespace LittleEmpire2.Base.Algorithms
{
public static class NodePathFinder
{
        public static LinkedNode<INode> FindPath(INode beginNode, INode endNode)
        {
        List<LinkedNode<INode> > closeNodes = new List<LinkedNode<INode>>();
        LinkedNode<INode> startNode = new LinkedNode<INode>(beginNode);
        closeNodes.Add(startNode);

        for (int i = 0; i < closeNodes.Count; i++)
        {

            LinkedNode<INode> currentEndNode = closeNodes[i];
            foreach(INode node in currentEndNode.Value.Neighbours)
            {
                bool isClose = false;
                for(int j=0;j<i;j++)
                {
                    if(closeNodes[j].Value == node)
                    {
                        isClose = true;
                        break;
                    }
                }
                if(isClose)
                {
                    continue;
                }


                LinkedNode<INode> nextNode = new LinkedNode<INode>(node);
                nextNode.Previous = currentEndNode;
                closeNodes.Add(nextNode);
                if (node == endNode)//find road
                {
                        // Walks back from the end through Previous, setting each parent's Next, so
                        // a caller can follow Next from the start node; nodes off that chain keep
                        // Next null.
                        while (nextNode.Previous != null)
                        {
                            nextNode.Previous.Next = nextNode;
                            nextNode = nextNode.Previous;
                        }
                        return startNode;
                    }
                }
            }
        return startNode;

        }

}
}
