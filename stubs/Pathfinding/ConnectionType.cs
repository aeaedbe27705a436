// Stands in for the A* library's ConnectionType: what a UserConnection does.
namespace Pathfinding
{
    public enum ConnectionType
    {
    }
}
