using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
	/** Interface for doing linecasts on a graph.
	 * \see PathUtilities.IsPathPossible
	 */
	public interface IRaycastableGraph
    {
        /** Returns if there is an obstacle between \a start and \a end on the graph.
         *
         * This function performs Physics.\link Physics.Linecast Linecast\endlink if the graph that \a start was closest to in the Astar.graph is not a GridGraph.
         * On grid based graphs, the Bresenham's line algorithm is used instead, which is faster, and leaves, on average, less staircase artifacts due to
         * not beginning and ending in the center of nodes.
         * \param start First point of the linecast
         * \param end Second point of the linecast
         * \returns True if there is an obstacle between \a start and \a end on the graph.
         * \see Linecast(Vector3,Vector3,out GraphHitInfo)
         * \see Linecast(Vector3,Vector3,GraphNode,out GraphHitInfo,List<GraphNode>)
         *  */
        bool Linecast (Vector3 start, Vector3 end);
		
		/** Returns if there is an obstacle between \a start and \a end on the graph.
		 *
		 * This function performs Physics.\link Physics.Linecast Linecast\endlink if the graph that \a start was closest to in the Astar.graph is not a GridGraph.
		 * On grid based graphs, the Bresenham's line algorithm is used instead, which is faster, and leaves, on average, less staircase artifacts due to
		 * not beginning and ending in the center of nodes.
		 * \param start First point of the linecast
		 * \param end Second point of the linecast
		 * \param hint You can pass the node nearest to the start point to it does not have to be looked up again.
		 * \returns True if there is an obstacle between \a start and \a end on the graph.
		 * \see Linecast(Vector3,Vector3,out GraphHitInfo)
		 * \see Linecast(Vector3,Vector3,GraphNode,out GraphHitInfo,List<GraphNode>)
		 *  */
		bool Linecast (Vector3 start, Vector3 end, GraphNode hint);
		
		/** Returns if there is an obstacle between \a start and \a end on the graph.
		 *
		 * This function performs Physics.\link Physics.Linecast Linecast\endlink if the graph that \a start was closest to in the Astar.graph is not a GridGraph.
		 * On grid based graphs, the Bresenham's line algorithm is used instead, which is faster, and leaves, on average, less staircase artifacts due to
		 * not beginning and ending in the center of nodes.
		 * \param start First point of the linecast
		 * \param end Second point of the linecast
		 * \param hint You can pass the node nearest to the start point to it does not have to be looked up again.
		 * \param hit Contains all information about where the line hit, if it hit at all.
		 * \returns True if there is an obstacle between \a start and \a end on the graph.
		 * \see Linecast(Vector3,Vector3,out GraphHitInfo)
		 * \see Linecast(Vector3,Vector3,GraphNode,out GraphHitInfo,List<GraphNode>)
		 *  */
		bool Linecast (Vector3 start, Vector3 end, GraphNode hint, out GraphHitInfo hit);
		
		/** Returns if there is an obstacle between \a start and \a end on the graph.
		 *
		 * This function performs Physics.\link Physics.Linecast Linecast\endlink if the graph that \a start was closest to in the Astar.graph is not a GridGraph.
		 * On grid based graphs, the Bresenham's line algorithm is used instead, which is faster, and leaves, on average, less staircase artifacts due to
		 * not beginning and ending in the center of nodes.
		 * \param start First point of the linecast
		 * \param end Second point of the linecast
		 * \param hint You can pass the node nearest to the start point to it does not have to be looked up again.
		 * \param hit Contains all information about where the line hit, if it hit at all.
		 * \param trace If you pass a list, it will be filled with all nodes the linecast traverses
		 * \returns True if there is an obstacle between \a start and \a end on the graph.
		 * \see Linecast(Vector3,Vector3,out GraphHitInfo)
		 * \see Linecast(Vector3,Vector3,GraphNode,out GraphHitInfo,List<GraphNode>)
		 *  */
		bool Linecast (Vector3 start, Vector3 end, GraphNode hint, out GraphHitInfo hit, List<GraphNode> trace);
	}
}
