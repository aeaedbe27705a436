/*
 * Sets up the adventure chapter view when the state machine enters this state. It binds the scene
 * camera, installs the chapter operation manager, starts the music and decides where the camera
 * should point. A chapter is opened directly when the incoming param names a level whose config
 * can be found. Otherwise the camera gets an island index derived from the first locked instance
 * in the player's adventure data. Exit hides the level info panel and closes every other frame
 * that is still open.
 */
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.GameLogic.Conf;
using UnityEngine;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.GameState
{
    public class AdventureChapterState : GameState
    {
        public AdventureChapterState(int id)
            : base(id)
        {
        }

        public override void Enter(GameStateParam gameStateParam)
        {
            // Expects a GameObject named "Main Camera" in the loaded scene; its Camera becomes the
            // one the game camera drives.
            GameObject cameraObj = GameObject.Find("Main Camera");
            UnityEngine.Camera camera = cameraObj.GetComponent<UnityEngine.Camera>();
            App.Instance.LogicSceneMgr.GameCamera.UnityCamera = camera;

            AdventureChapterOperationMgr opMgr = new AdventureChapterOperationMgr();
            App.Instance.LogicSceneMgr.SetOpMgr(opMgr);

            App.Instance.SoundMgr.Play(MusicResources.city, 0.6f, true, false);

            // A missing or differently typed param gives null here, which leads to the fallback
            // below, the same as a section of zero or less.
            AdventureChapterStateParam cityStateParam = gameStateParam as AdventureChapterStateParam;

            bool needJump = false;

            bool validInstance = false;
            var instanceId = 0;

            int? lockedInstanceIdx = null;

            if (cityStateParam != null)
            {
                // section is read as a level id, and that level's config gives the instance id of
                // the chapter to open.
                int ActiveLevelID = cityStateParam.section;
                if (ActiveLevelID > 0)
                {
                    InstanceLevelConfig instanceCfg = App.Instance.configMgr.InstanceConfigManager.GetInstanceLevelConfig(ActiveLevelID);

                    if (instanceCfg != null)
                    {
                        Logger.Log("Active Instance: " + instanceCfg.instanceId);
                        needJump = false;
                        validInstance = true;
                        instanceId = instanceCfg.instanceId;
                    }
                    else
                    {
                        Logger.Log("Failed to find configuration of level ID: " + ActiveLevelID);
                    }
                }
            }

            if (!validInstance)
            {
                // The fallback uses the island of the instance just before the first locked one.
                // For example, if GetFirstLockedInstanceIndex returns 3, GetIslandIndex is asked
                // for index 2.
                DataSysAdventure advData = (DataSysAdventure)App.Instance.DataSysMgr.GetDataSys(DataSysID.Adventure);
                lockedInstanceIdx = App.Instance.configMgr.InstanceConfigManager.GetIslandIndex(advData.GetFirstLockedInstanceIndex() - 1);
            }

            AdventureChapterCameraParam p = new AdventureChapterCameraParam(needJump, validInstance, lockedInstanceIdx);
            // The same param goes to both activating the chapter camera AI and an immediate
            // update, so the camera AI has it before the chapter below is activated.
            App.Instance.LogicSceneMgr.GameCamera.ActiveCameraAI((int)CamAID.AdventureChapterCamAID, p);
            App.Instance.LogicSceneMgr.GameCamera.UpdateCameraAI((int)CamAID.AdventureChapterCamAID, p);

            // Only a found level config opens a chapter; in the fallback, the island index in the
            // camera param is the only guide.
            if (validInstance)
            {
                opMgr.ActiveChapterByID(instanceId);
            }

            // The battle flag is reset before the level info frame opens.
            AdventureLevelInfoFrameWrapper.m_BattleFlag = false;
            // Show the level info panel
            App.Instance.GUIFrameMgr.Active(GUIFrameID.AdventureLevelInfo);
        }

        public override void Exit()
        {
            base.Exit();

            // The level info frame is deactivated first, and then any frames still active are
            // closed.
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.AdventureLevelInfo, false);
            App.Instance.GUIFrameMgr.CloseAllActiveFrm();
        }
    }
}
