/*
 * Contract for path modifiers, plus flags that say which kinds of path data a modifier takes in
 * and gives out.
 */
#pragma warning disable 618
using System;
using UnityEngine;
using Pathfinding;

namespace Pathfinding
{
	public interface IPathModifier {
		int Priority { get;set; }
		ModifierData input { get; }
		ModifierData output { get; }

		void ApplyOriginal (Path p);
		void Apply (Path p, ModifierData source);

		void PreProcess (Path p);
	}

	[System.Flags]
	public enum ModifierData
	{
		/// <summary>
		/// All is ~0, which sets every bit.
		/// </summary>
		All = ~0,

		StrictNodePath = 1,
		NodePath = 1 << 1,

		StrictVectorPath = 1 << 2,
		VectorPath = 1 << 3,

		Original = 1 << 4,

		None = 0,

		/// <summary>
		/// Nodes is 3, the bits of StrictNodePath and NodePath; Vector is 0xC, the bits of
		/// StrictVectorPath (4) and VectorPath (8).
		/// </summary>
		Nodes = 3,
		Vector = 0xC
	}
}
