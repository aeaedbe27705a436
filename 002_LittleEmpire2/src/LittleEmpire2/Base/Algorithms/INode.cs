/*
 * Contract for a graph node that exposes a list of its neighbouring nodes.
 */
using System.Collections.Generic;

namespace LittleEmpire2.Base.Algorithms
{
    public interface INode
    {
        List<INode> Neighbours { get; }
    }
}
