/*
 * On entering the adventure level map, clears the scene's operation manager, marks the map
 * cleared, selects the root level node, refreshes head info, then builds logic objects for the
 * level nodes.
 */
using System.Linq;
using LittleEmpire2.GameLogic.Adventure;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;


namespace LittleEmpire2.GameLogic.GameState
{
	public class AdventureLevelMapState : GameState
	{

		public AdventureLevelMapState(int stateId) : base(stateId)
		{
		}

		public override void Enter(GameStateParam param)
		{
			App.Instance.LogicSceneMgr.SetOpMgr(null);
			App.Instance.LogicSceneMgr.MapCleared = true;

			// First() throws if no LevelNode in the scene has IsRootNode set.
			LevelNode rootNode = (from v in Object.FindObjectsOfType<LevelNode>() where v.GetComponent<LevelNode>().IsRootNode select v.GetComponent<LevelNode>()).First();
			Object.FindObjectOfType<LevelSelector>().Selected = rootNode;

			Object.FindObjectOfType<HeadInfoWrapper>().UpdateHeadInfo();
			BindLevelNodes();
		}

		void BindLevelNodes()
		{

			var nodes = Object.FindObjectsOfType<LevelNode>();
			// Each LevelNode's GameObject is passed to the factory once per call.
			foreach (GameObject node in from v in nodes select v.gameObject)
			{
				LogicObjFactory.CreateLevelNode(node);
			}
		}
	}
}
