/*
 * Holds the serialization option presets and the metadata record used when reading graphs back.
 * GraphMeta resolves a stored type name by matching it against the full names in
 * AstarData.graphTypes.
 */
using UnityEngine;
using System;
using Pathfinding.Serialization.JsonFx;
using Pathfinding.Serialization;
namespace Pathfinding.Serialization {
	/** Holds settings for how graphs should be serialized. */
	public class SerializeSettings {
		/** Include node data */
		public bool nodes = true;

		public bool prettyPrint;

		public bool editorSettings;

		/// <summary>
		/// The only difference from a fresh instance is that nodes is false, so node data is left
		/// out.
		/// </summary>
		public static SerializeSettings Settings {
			get {
				SerializeSettings s = new SerializeSettings ();
				s.nodes = false;
				return s;
			}
		}

		/// <summary>
		/// This gives the same values as a fresh instance, because nodes already defaults to true.
		/// </summary>
		public static SerializeSettings Nodes {
			get {
				return new SerializeSettings ()
				{
					nodes = true
				};
			}
		}
	}

	/** Specialized json class */
	class GraphMeta {

		public Version version;

		public int graphs;

		public string[] guids;

		public string[] typeNames;

		public int[] revisions;


		public System.Type GetGraphType (int i) {

			// A null name returns null instead of throwing.
			if (typeNames[i] == null)
				return null;

			//Select the type that has a matching type name
			System.Type tp = null;
			System.Type[] types = AstarData.graphTypes;
			// The loop has no break, so if two types share a full name, the last one wins.
			for (int j = 0; j < types.Length; j++) {
				if (types[j].FullName == typeNames[i]) {
					tp = types[j];
				}
			}

			if (tp == null) {
				throw new System.Exception ("No graph of type '" + typeNames[i] + "' could be created, type does not exist");
			}
			return tp;
		}
	}
}
