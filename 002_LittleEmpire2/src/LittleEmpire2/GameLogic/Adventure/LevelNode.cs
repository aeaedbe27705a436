using UnityEngine;

namespace LittleEmpire2.GameLogic.Adventure
{
	/// <summary>
	/// A level on the level map. Exactly one node is the root, where the selector starts; LevelID
	/// is the level entered from this node.
	/// </summary>
	public class LevelNode : MonoBehaviour
	{
		public bool IsRootNode = false;
		
		public int LevelID = 0;
	}
}
