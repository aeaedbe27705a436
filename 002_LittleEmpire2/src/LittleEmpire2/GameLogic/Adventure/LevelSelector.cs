using UnityEngine;

using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;

namespace LittleEmpire2.GameLogic.Adventure
{
	/// <summary>
	/// The cursor of the level map. It stands on the selected level node, glides to a node given to
	/// MoveTo, and its entry handler opens the selected level's info frame.
	/// </summary>
	public class LevelSelector : MonoBehaviour
	{
		public AdventureEntryBtn EntryButton = null;
		
		public AdventureLevelInfoPanel InfoPanel = null;
		
		/// <summary>
		/// Seconds a move to another node takes.
		/// </summary>
		public float MoveTime = 0.5f;
		
		private LevelNode mSelected = null;
		private LevelEntryHandler mEntryHandler = null;
		
		private Vector3 mMoveFrom;
		private float mMoveTimer = 0f;
		private bool mMoving = false;
		
		/// <summary>
		/// Setting it places the selector on the node at once.
		/// </summary>
		public LevelNode Selected
		{
			get { return mSelected; }
			set
			{
				mMoving = false;
				Select(value);
				if (mSelected != null)
				{
					transform.position = mSelected.transform.position;
				}
			}
		}
		
		public LevelEntryHandler EntryHandler
		{
			get
			{
				if (mEntryHandler == null)
				{
					mEntryHandler = new LevelEntryHandler(this);
				}
				return mEntryHandler;
			}
		}
		
		void Start()
		{
			if (EntryButton != null)
			{
				EntryButton.Click += EntryHandler.OnEntryBtnClick;
			}
		}
		
		void OnDestroy()
		{
			if (EntryButton != null)
			{
				EntryButton.Click -= EntryHandler.OnEntryBtnClick;
			}
		}
		
		/// <summary>
		/// Selects the node at once and moves the selector there over MoveTime; a null node is
		/// ignored.
		/// </summary>
		public void MoveTo(LevelNode node)
		{
			if (node == null)
			{
				return;
			}
			
			Select(node);
			mMoveFrom = transform.position;
			mMoveTimer = 0f;
			mMoving = true;
		}
		
		void Update()
		{
			if (!mMoving || mSelected == null)
			{
				return;
			}
			
			mMoveTimer += Time.deltaTime;
			float t = MoveTime > 0f ? Mathf.Clamp01(mMoveTimer / MoveTime) : 1f;
			transform.position = Vector3.Lerp(mMoveFrom, mSelected.transform.position, t);
			if (t >= 1f)
			{
				mMoving = false;
			}
		}
		
		private void Select(LevelNode node)
		{
			mSelected = node;
			if (mSelected != null && InfoPanel != null)
			{
				InfoPanel.SetData(mSelected.LevelID);
			}
		}
	}
	
	/// <summary>
	/// Enters the level under the selector the way a level button does: an unlocked level opens
	/// the level info frame, a locked one is only logged.
	/// </summary>
	public class LevelEntryHandler
	{
		private LevelSelector mSelector;
		
		public LevelEntryHandler(LevelSelector selector)
		{
			mSelector = selector;
		}
		
		public void OnEntryBtnClick(AdventureEntryBtn button)
		{
			LevelNode node = mSelector.Selected;
			if (node == null)
			{
				Logger.LogWarning("No level node is selected.");
				return;
			}
			
			DataSysAdventure data = (DataSysAdventure)App.Instance.DataSysMgr.GetDataSys(DataSysID.Adventure);
			if (data.IsLevelLocked(node.LevelID))
			{
				Logger.Log(string.Format("Locked level {0} is entered.", node.LevelID));
				return;
			}
			
			LittleEmpire2.GameLogic.UI.LogicFrame.AdventureLevelInfoFrame frame =
				(LittleEmpire2.GameLogic.UI.LogicFrame.AdventureLevelInfoFrame)App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.AdventureLevelInfo);
			frame.mInstance = App.Instance.configMgr.InstanceConfigManager.GetInstanceLevelConfig(node.LevelID);
			App.Instance.GUIFrameMgr.Active(GUIFrameID.AdventureLevelInfo);
		}
	}
}
