/*
 * Graphs implementing this fill left and right point lists that describe a corridor along a node
 * path.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
	/** Represents a funnel corridor */
	public interface IFunnelGraph {
		/// <summary>
		/// sIndex and eIndex choose which part of the path is used.
		/// </summary>
		void BuildFunnelCorridor(List<GraphNode> path, int sIndex, int eIndex, List<Vector3> left, List<Vector3> right);

		void AddPortal(GraphNode n1, GraphNode n2, List<Vector3> left, List<Vector3> right);
	}
}
