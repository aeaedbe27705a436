/*
 * Callbacks that take a graph node; the cancelable form returns a bool.
 */
namespace Pathfinding {
	public delegate void GraphNodeDelegate (GraphNode node);

	public delegate bool GraphNodeDelegateCancelable (GraphNode node);
}
