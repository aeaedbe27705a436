/*
 * Drives the main in-game screen. It maps sixteen hashed UI message names to handlers that open
 * other frames, switch game state or change the bottom-right button layout, and it keeps the
 * displayed user values in step with the user data system. Most handlers first ask CamSourounding
 * whether the camera is surrounding and ignore the message if so. Three handlers also compare the
 * user's level with a global config threshold and show a toast instead of opening. NormalState,
 * ContractState and CreateState show or hide the same nine buttons by path and record the result
 * in normalState, while Active and DeActive attach and detach OnUserDataChange on the user data
 * system's Change event.
 */
using UnityEngine;
using System;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.Operation;

namespace LittleEmpire2.GameLogic.UI
{
    class MainUIFrame : GUIFrame
    {
        /// <summary>
        /// Set by the constructor, so it holds the most recently constructed instance for static
        /// access.
        /// </summary>
        public static MainUIFrame mThis 	= null;
		
		/// <summary>
		/// True only after NormalState. ContractState and CreateState clear it, and
		/// HandleExpandFrmMsg reads it to decide which way to toggle.
		/// </summary>
		public bool normalState     = true;
		
        public MainUIFrame( int tabId ) : base( tabId )
        {
            mThis = this;
			this.uiCanvasForTextScaleEnabled = false;
			this.uiCanvasForRenderQueueEnabled = false;
        }

        /// <summary>
        /// Each key is the hash of a message name, so a handler fires only when the sender hashes
        /// exactly the same string. UnRegisterHandlers must remove the same sixteen pairs.
        /// </summary>
        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
			mgr.RegisterHandler(SysUtil.StringToHash("CreateBuildingFrameMsg"), HandleCreateBuildingFrameMessage);
			mgr.RegisterHandler(SysUtil.StringToHash("ButtonInventroyMsg"), HandleButtonInventroyMsg);	
			mgr.RegisterHandler(SysUtil.StringToHash("ButtonHeroMsg"), HandleButtonHeroMsg);	
			mgr.RegisterHandler(SysUtil.StringToHash("ButtonFriendsMsg"), HandleButtonFriendsMsg);
			mgr.RegisterHandler(SysUtil.StringToHash("MailFrmMsg"), HandleMailFrmMsg);
			mgr.RegisterHandler(SysUtil.StringToHash("OpenTaskListMsg"), HandleOpenTaskListMsg);
			mgr.RegisterHandler(SysUtil.StringToHash("OpenDailyTaskListMsg"), HandleOpenDailyTaskListMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("OpenShopMsg"), HandleOpenShopMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("ButtonAllianceMsg"), HandleOpenAllianceMsg);
			mgr.RegisterHandler(SysUtil.StringToHash("OpenBattleMsg"), HandleOpenBattleMsg);
			mgr.RegisterHandler(SysUtil.StringToHash("ChangeView"), HandleChangeView);
			mgr.RegisterHandler(SysUtil.StringToHash("ExpandFrmMsg"), HandleExpandFrmMsg);
			mgr.RegisterHandler(SysUtil.StringToHash("OpenCastleFrameMsg"), HandleOpenCastleFrameMsg);
			mgr.RegisterHandler(SysUtil.StringToHash("OpenChatMsg"), HandleOpenChatMsg);
			mgr.RegisterHandler(SysUtil.StringToHash("OpenLootUI"), HandleOpenLootMsg);
			mgr.RegisterHandler(SysUtil.StringToHash("OpenInstanceMsg"), HandleOpenInstanceMsg);
        }

        /// <summary>
        /// Mirrors RegisterHandlers with the same sixteen name and delegate pairs, in a different
        /// order. Any pair added there without a match here would stay registered.
        /// </summary>
        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
			mgr.UnRegisterHandler(SysUtil.StringToHash("CreateBuildingFrameMsg"), HandleCreateBuildingFrameMessage);
			mgr.UnRegisterHandler(SysUtil.StringToHash("ButtonInventroyMsg"), HandleButtonInventroyMsg);	
			mgr.UnRegisterHandler(SysUtil.StringToHash("ButtonHeroMsg"), HandleButtonHeroMsg);	
			mgr.UnRegisterHandler(SysUtil.StringToHash("ButtonFriendsMsg"), HandleButtonFriendsMsg);
			mgr.UnRegisterHandler(SysUtil.StringToHash("MailFrmMsg"), HandleMailFrmMsg);	
			mgr.UnRegisterHandler(SysUtil.StringToHash("OpenTaskListMsg"), HandleOpenTaskListMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OpenShopMsg"), HandleOpenShopMsg);
			mgr.UnRegisterHandler(SysUtil.StringToHash("ButtonAllianceMsg"), HandleOpenAllianceMsg);
			mgr.UnRegisterHandler(SysUtil.StringToHash("OpenBattleMsg"), HandleOpenBattleMsg);
			mgr.UnRegisterHandler(SysUtil.StringToHash("ChangeView"), HandleChangeView);
			mgr.UnRegisterHandler(SysUtil.StringToHash("ExpandFrmMsg"), HandleExpandFrmMsg);			
			mgr.UnRegisterHandler(SysUtil.StringToHash("OpenCastleFrameMsg"), HandleOpenCastleFrameMsg);
			mgr.UnRegisterHandler(SysUtil.StringToHash("OpenChatMsg"), HandleOpenChatMsg);
			mgr.UnRegisterHandler(SysUtil.StringToHash("OpenLootUI"), HandleOpenLootMsg);			
			mgr.UnRegisterHandler(SysUtil.StringToHash("OpenDailyTaskListMsg"), HandleOpenDailyTaskListMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OpenInstanceMsg"), HandleOpenInstanceMsg);
        }

        public override void Active()
        {
            base.Active();
			
			// Runs before the value update, so each activation restores the full button set even
			// if the frame was left contracted or in create mode. It needs RootObject and its
			// button paths to exist at this point.
			NormalState();
            UpdateMainUIValue();
			
			// Each Active must be paired with a DeActive. An extra subscription would make the
			// update run once per subscription.
			DataSysUser userDSys = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
            userDSys.Change += OnUserDataChange;
        }
		
		 public override void DeActive()
        {
			base.DeActive();
			DataSysUser userDSys = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
            userDSys.Change -= OnUserDataChange;
        }
		
		/// <summary>
		/// True while the camera is surrounding: the surround state is anything other than
		/// NotSurrounding or Pause, or the camera is rotating around (_rotateAround). The &amp;&amp;
		/// binds tighter than ||, so the flag alone is enough.
		/// </summary>
		private bool CamSourounding()
		{
			// The as-cast yields null when the current camera AI is not a NormalCamAI, and the
			// next line would then throw. Every handler that reads the camera depends on that AI
			// type.
			NormalCamAI mCamAi = App.Instance.LogicSceneMgr.GameCamera.CurCameraAI as NormalCamAI;
            if(mCamAi.CurrentSurroundingState != NormalCamAI.SurroundState.NotSurrounding && mCamAi.CurrentSurroundingState != NormalCamAI.SurroundState.Pause || mCamAi._rotateAround)
            {
				return true;
            }
			return false;
		}
		
		private void HandleOpenInstanceMsg(GUIMsg msg)
		{
			if(CamSourounding())
			{
				return;
			}
			
			NormalCamAI mCamAi = App.Instance.LogicSceneMgr.GameCamera.CurCameraAI as NormalCamAI;
            if(mCamAi._rotateAround == false)
            {
				App.Instance.SoundMgr.Play(AudioResources.build_placing);
				// The parameter object carries what the switching state needs: the resource name,
				// the target state, that state's own parameter and the transition style.
				GameState.SwitchingStateParam p = new GameState.SwitchingStateParam();
				p.resName = "InstanceChapterSelectScene";
				// SwitchTo enters the switching state, which loads the scene and then goes on to
				// the adventure chapter state given in the parameters.
				p.switchToStateId = GameState.GameStateID.AdventureChapter;

				p.switchToStateParam = new GameState.AdventureChapterStateParam(0);
				p.switchingStyle = GameState.SwitchingStateParam.SwitchingStyle.Normal;
				App.Instance.GameStateMgr.SwitchTo(GameState.GameStateID.SwitchRole, p);
			}
		}
		
		private void HandleOpenLootMsg(GUIMsg msg)
		{
			if(CamSourounding())
			{
				return;
			}
			
			DataSysUser mDataSysUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
			int level = App.Instance.configMgr._gameConfig.globalConf.grabOpenLevel;
			// Opens only once the user's level has reached grabOpenLevel. For example, a threshold
			// of 10 opens at level 10 and refuses at level 9.
			if(mDataSysUser.user.level >= level)
			{
				App.Instance.GUIFrameMgr.Active(GUIFrameID.Loot);			
				App.Instance.SoundMgr.Play(AudioResources.clickbutton);
			}
			else
			{
				// Below the threshold no sound plays, and the toast text has its {0} placeholder
				// replaced by a number computed from the configured level.
				string t = App.Instance.TextMgr.GetMutiText("text_724");
				t = t.Replace("{0}", (level+1).ToString());
				UICommon.ShowToast(t);
			}
		}
		
		private void HandleOpenCastleFrameMsg(GUIMsg msg)
		{
			if(CamSourounding())
			{
				return;
			}
			
			// Opens the player info frame without the click sound that most handlers play.
			App.Instance.GUIFrameMgr.Active(GUIFrameID.PlayerInfo);
		}

		private void HandleOpenChatMsg(GUIMsg msg)
		{
		}

		private void HandleExpandFrmMsg(GUIMsg msg)
		{			
			if(CamSourounding())
			{
				return;			
			}

			// From normal, this contracts to show only ButtonExpand. From contracted or create
			// mode, where normalState is false, it restores all nine buttons.
			if(normalState)
			{
				ContractState();
			}
			else
			{
				NormalState();
			}
			
			(App.Instance.LogicSceneMgr.OpMgr as BuildingOperationMgr).SelectNoneBuilding();
		}

		public void SetResBarTop()
		{
			// Calls the frame's wrapper function by name with no argument. SetResBarNormal below
			// is its counterpart.
			CallWapperFunction("SetResBarTop", null);
		}
		
		public void SetResBarNormal()
		{
			CallWapperFunction("SetResBarNormal", null);
		}

		private void HandleMailFrmMsg(GUIMsg msg)
		{
			if(CamSourounding())
			{
				return;				
			}
			
			App.Instance.GUIFrameMgr.Active(GUIFrameID.MailUI);
			App.Instance.SoundMgr.Play(AudioResources.clickbutton);
		}
		
		private void HandleOpenShopMsg(GUIMsg msg)
		{
			if(CamSourounding())
			{
				return;				
			}
		
            App.Instance.GUIFrameMgr.Active(GUIFrameID.Shop);
			App.Instance.SoundMgr.Play(AudioResources.clickbutton);
		}

        private void HandleCreateBuildingFrameMessage(GUIMsg msg)
        {
            if (CamSourounding())
            {
                return;
            }

			// reset Operation, for old operation may has been no exsit
			App.Instance.LogicSceneMgr.ResetForbiddenBuilding();

			// The building transform request goes out before the list frame opens. CreateState
			// then hides every bottom-right button, including ButtonExpand, until NormalState runs
			// again, for example on the next Active.
			Http_Building_Sender.SendBuildingTransformChangeRequest();
            App.Instance.GUIFrameMgr.Active(GUIFrameID.BuildingList);

			BuildingListFrame buildlistfram = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.BuildingList) as BuildingListFrame;

            CreateState();
			App.Instance.SoundMgr.Play(AudioResources.clickbutton);
        }

        private void HandleButtonInventroyMsg(GUIMsg msg)
        {
            if (CamSourounding())
            {
                return;
            }

            App.Instance.GUIFrameMgr.Active(GUIFrameID.Bag);
			App.Instance.SoundMgr.Play(AudioResources.clickbutton);
        }

		private void HandleButtonHeroMsg(GUIMsg msg)
		{
			if(CamSourounding())
			{
				return;				
			}
			
			// Resets shared state on the hero frame before it opens, so a previous auto-add,
			// targeted battle or view of another player's heroes does not carry over. Needs the hero
			// frame to have been constructed already.
			HeroToBattleFrame.strThis.isTrial = false;
			HeroToBattleFrame.strThis.autoAddheroState = false;
			HeroToBattleFrame.heroActionInfo = null;

			HeroToBattleFrame.strThis.targetBattleType = -1;
			
			App.Instance.GUIFrameMgr.Active(GUIFrameID.HeroToBattle);	
			
			App.Instance.SoundMgr.Play(AudioResources.clickbutton);
		}
		
		private void HandleButtonFriendsMsg(GUIMsg msg)
		{
			if(CamSourounding())
			{
				return;				
			}

			App.Instance.GUIFrameMgr.Active(GUIFrameID.Friends);	
			App.Instance.SoundMgr.Play(AudioResources.clickbutton);
		}

		private void HandleOpenAllianceMsg(GUIMsg msg)
		{
			NormalCamAI mCamAi = App.Instance.LogicSceneMgr.GameCamera.CurCameraAI as NormalCamAI;
			// Checks the camera inline instead of through CamSourounding. Here a paused surround
			// also blocks, so a click that the other handlers would accept during Pause is
			// ignored.
			if (mCamAi.CurrentSurroundingState != NormalCamAI.SurroundState.NotSurrounding || mCamAi._rotateAround)
			{
				return;
			}
			
			App.Instance.GUIFrameMgr.Active(GUIFrameID.AccountRegister);
		}
		
		private void OnUserDataChange(DataSysUser dSys)
		{
			// Skips updates while hidden. Unlike UpdateMainUIValue, this does not check RootObject for
			// null first.
			if(this.RootObject.activeSelf) 
				UpdateMainUIValue();
		}

        public void UpdateGold()
        {
			// Unlike UpdateMainUIValue, this calls the wrapper without checking RootObject or
			// whether it is active.
			CallWapperFunction("UpdateGoldValue", null);
        }

        public void UpdateMainUIValue()
        {
			// Skips the call when there is no root object yet or it is hidden. Values that change
			// in the meantime are shown on the next Active, which calls this again.
			if (this.RootObject != null && this.RootObject.activeSelf)
				CallWapperFunction("UpdateMainUIValue", null);
        }

		private void HandleOpenTaskListMsg(GUIMsg msg)
		{
			if(CamSourounding())
			{
				return;				
			}
			
			// The TaskList frame is shared with the daily handler, which selects tab 2. The tab
			// index is set before the frame is activated.
			TaskListFrame.Instance.TabIndex = 1;
			App.Instance.GUIFrameMgr.Active(GUIFrameID.TaskList);	
			App.Instance.SoundMgr.Play(AudioResources.clickbutton);
		}
		
		private void HandleOpenDailyTaskListMsg(GUIMsg msg)
		{
			if(CamSourounding())
			{
				return;				
			}
			
			DataSysUser mDataSysUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
			int level = App.Instance.configMgr._gameConfig.globalConf.dailyTaskOpenLevel;
			// Same level gate as the loot handler, here against dailyTaskOpenLevel.
			if( mDataSysUser.user.level >= level )
			{
				TaskListFrame.Instance.TabIndex = 2;
				App.Instance.GUIFrameMgr.Active(GUIFrameID.TaskList);	
				App.Instance.SoundMgr.Play(AudioResources.clickbutton);
			}
			else
			{
				string t = App.Instance.TextMgr.GetMutiText("text_724");
				t = t.Replace("{0}", (level+1).ToString());
				UICommon.ShowToast(t);		
			}
			
		}
		private void HandleOpenBattleMsg(GUIMsg msg)
		{
			if(CamSourounding())
			{
				return;				
			}
			
			DataSysUser mDataSysUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
			int level = App.Instance.configMgr._gameConfig.globalConf.pvpLevel;
			// Same level gate, here against pvpLevel.
			if(mDataSysUser.user.level >= level)
			{
				App.Instance.GUIFrameMgr.Active(GUIFrameID.BattleList);	
				App.Instance.SoundMgr.Play(AudioResources.clickbutton);
			}
			else
			{
				string t = App.Instance.TextMgr.GetMutiText("text_724");
				t = t.Replace("{0}", (level+1).ToString());
				UICommon.ShowToast(t);
			}
			
		}
		
		private void HandleChangeView(GUIMsg msg)
		{
			// No surround check here, so a view change goes through even while the camera is
			// surrounding. The NormalCamAI cast must still succeed.
			NormalCamAI mCamAi = App.Instance.LogicSceneMgr.GameCamera.CurCameraAI as NormalCamAI;
			mCamAi.ChangeView();
		}

		public void CreateState()
		{
			// Each path is relative to RootObject. A renamed or missing button makes Find return
			// null, and the SetActive call then throws.
			Transform trans = RootObject.transform.Find("Camera/Panel/BottomRight/ButtonCreate");
			trans.gameObject.SetActive(false);
			trans = RootObject.transform.Find("Camera/Panel/BottomRight/ButtonHero");
			trans.gameObject.SetActive(false);
			trans = RootObject.transform.Find("Camera/Panel/BottomRight/ButtonInventroy");
			trans.gameObject.SetActive(false);
			trans = RootObject.transform.Find("Camera/Panel/BottomRight/ButtonMail");
			trans.gameObject.SetActive(false);
			trans = RootObject.transform.Find("Camera/Panel/BottomRight/ButtonShop");
			trans.gameObject.SetActive(false);
			trans = RootObject.transform.Find("Camera/Panel/BottomRight/ButtonExpand");
			trans.gameObject.SetActive(false);
			trans = RootObject.transform.Find("Camera/Panel/BottomRight/ButtonInstance");
			trans.gameObject.SetActive(false);
			trans = RootObject.transform.Find("Camera/Panel/BottomRight/ButtonTask");
			trans.gameObject.SetActive(false);
			trans = RootObject.transform.Find("Camera/Panel/BottomRight/ButtonTaskday");
			trans.gameObject.SetActive(false);
			// Unlike ContractState, ButtonExpand is hidden too. A later Expand message still takes
			// the restore branch, because normalState is false.
			normalState = false;
		}
		
		public void ContractState()
		{
			Transform trans = RootObject.transform.Find("Camera/Panel/BottomRight/ButtonCreate");
			trans.gameObject.SetActive(false);
			trans = RootObject.transform.Find("Camera/Panel/BottomRight/ButtonHero");
			trans.gameObject.SetActive(false);
			trans = RootObject.transform.Find("Camera/Panel/BottomRight/ButtonInventroy");
			trans.gameObject.SetActive(false);
			trans = RootObject.transform.Find("Camera/Panel/BottomRight/ButtonMail");
			trans.gameObject.SetActive(false);
			trans = RootObject.transform.Find("Camera/Panel/BottomRight/ButtonShop");
			trans.gameObject.SetActive(false);
			trans = RootObject.transform.Find("Camera/Panel/BottomRight/ButtonInstance");
			trans.gameObject.SetActive(false);
			trans = RootObject.transform.Find("Camera/Panel/BottomRight/ButtonTask");
			trans.gameObject.SetActive(false);
			trans = RootObject.transform.Find("Camera/Panel/BottomRight/ButtonTaskday");
			trans.gameObject.SetActive(false);
			trans = RootObject.transform.Find("Camera/Panel/BottomRight/ButtonExpand");
			// ButtonExpand is the only button left visible, so the player can expand the layout
			// again.
			trans.gameObject.SetActive(true);
			
			normalState = false;
		}

		public void NormalState()
		{
			Transform trans = RootObject.transform.Find("Camera/Panel/BottomRight/ButtonCreate");
			trans.gameObject.SetActive(true);
			trans = RootObject.transform.Find("Camera/Panel/BottomRight/ButtonHero");
			trans.gameObject.SetActive(true);
			trans = RootObject.transform.Find("Camera/Panel/BottomRight/ButtonInventroy");
			trans.gameObject.SetActive(true);
			trans = RootObject.transform.Find("Camera/Panel/BottomRight/ButtonMail");
			trans.gameObject.SetActive(true);
			trans = RootObject.transform.Find("Camera/Panel/BottomRight/ButtonShop");
			trans.gameObject.SetActive(true);
			trans = RootObject.transform.Find("Camera/Panel/BottomRight/ButtonExpand");
			trans.gameObject.SetActive(true);
			trans = RootObject.transform.Find("Camera/Panel/BottomRight/ButtonInstance");
			trans.gameObject.SetActive(true);
			trans = RootObject.transform.Find("Camera/Panel/BottomRight/ButtonTask");
			trans.gameObject.SetActive(true);
			trans = RootObject.transform.Find("Camera/Panel/BottomRight/ButtonTaskday");
			trans.gameObject.SetActive(true);
			
			normalState = true;
		}
    }
}
