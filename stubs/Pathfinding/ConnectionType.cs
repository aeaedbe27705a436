// Stands in for the A* library's ConnectionType: what a UserConnection does.
namespace Pathfinding
{
    public enum ConnectionType
    {
        /// <summary>Links the nodes at the two ends.</summary>
        Connection,

        /// <summary>Changes the nodes at the ends (walkability, cost).</summary>
        ModifyNode
    }
}
