/*
 * Runs the city-building game state: Enter installs a BuildingOperationMgr and builds the camera,
 * GUI, terrain, arena, pathfinding, buildings, monster and worker avatars from the user and
 * buildings data systems, and Exit removes what Enter added and closes the GUI. The constructor
 * registers three handlers that read the server results in DataSysUser's lastCreate, lastDelete
 * and lastUpdate lists. They keep DataSysBuildings.buildingList, the scene's LogicObjs, the
 * soldier recruitment data and the max population in step. Each building object carries its server
 * record key in DataID, and the handlers find objects again with GetObjByServerId. The public
 * To...Operation methods move the active operation manager, the mode field and the visible UI
 * frames between normal, create and translate editing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.Scripts.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.Camera;
using com.zenmera.highlordserver.proto.config;
namespace LittleEmpire2.GameLogic.GameState
{
    public class BuildingState : GameState
    {
          /// <summary>
          /// Editing mode of the city view. ToNormalOperation, ToCreateBuildingOperation and
          /// ToTranslateOperation write it, and Enter resets it to normal.
          /// </summary>
          public enum BuildingMode : int
          {
              create = 0,
              translate = 1,
              normal = 2
          }
          /// <summary>
          /// A GUI frame id that OpenCachedFrame opens when the GUI is built; 0 means nothing is
          /// queued. s_secondID is a tab index used only when the queued frame is HeroInformation;
          /// -1 means no tab. Both are reset once used.
          /// </summary>
          public static int s_fristID;
          public static int s_secondID = -1;

          //場景的攝影機
          public GameObject cam;
          /// <summary>
          /// Enter sets gcTime to 6, and Update counts it down by the clock's elapsed time until it
          /// is no longer positive.
          /// </summary>
          public bool needGC = true;
          public float gcTime = 0;

          /// <summary>
          /// The "CityCG" scene object. It is shown only while the intro CG plays and hidden in
          /// every other case.
          /// </summary>
          public GameObject bg;

          public readonly BuildingOperationSoundMgr soundEffect = new BuildingOperationSoundMgr();

          public BuildingMode mode = BuildingMode.normal;

          /// <summary>
          /// The three handlers run on this instance. The create path reaches the follow-up
          /// operation methods through GameStateMgr.CurrentState instead.
          /// </summary>
          public BuildingState(int id)
              : base(id)
          {
              App.Instance.EventMgr.RegisterHandler("UserBuildingCreate", BuildingCreate);
              App.Instance.EventMgr.RegisterHandler("UserBuildingDelete", BuildingDelete);
              App.Instance.EventMgr.RegisterHandler("UserBuildingUpdate", BuildingUpdate);
          }

          /// <summary>
          /// Activates the queued frame, clears the frame-restore stack, then resets both ids so
          /// the frame opens only once. HeroInformationFrame.curSelectTab is set before Active so
          /// the frame can read the tab when it opens.
          /// </summary>
          private void OpenCachedFrame()
          {
              if (s_fristID == 0)
              {
                  return;
              }
              if (s_secondID != -1 && s_fristID == GUIFrameID.HeroInformation)
              {
                  HeroInformationFrame.curSelectTab = s_secondID;
              }

              App.Instance.GUIFrameMgr.Active(s_fristID);
              App.Instance.GUIFrameMgr.ClearFrameNeedRestoreStack();

              s_fristID = 0;
              s_secondID = -1;
          }

          #region event
          /// <summary>
          /// Handles a server create result. Each record is appended to buildingList and bound to
          /// the placeholder object that ToCreateBuildingOperation left in the current
          /// CreateBuildingOperation: the placeholder takes the record key and view data and moves
          /// to the countdown state. Afterwards the handler either starts placing another building
          /// of the same type or returns to normal operation. It then recomputes population and
          /// forbidden tiles.
          /// </summary>
          private void BuildingCreate(GameEvent.Event e)
          {
              Logger.Log("BuildingCreate");
              var user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
              var builds = App.Instance.DataSysMgr.GetDataSys(DataSysID.Buildings) as DataSysBuildings;
              // One record per create is expected. The loop still handles every record, but the
              // code after it uses only the last record and object.
              if (user.lastCreate.buildings.Count > 1)
              {
                  Logger.LogError("how can do that???");
              }

              com.zenmera.highlordserver.proto.view.PBViewBuilding pBViewBuilding = null;
              LogicObj logicObj = null;
              foreach (com.zenmera.highlordserver.proto.view.PBViewBuilding v in user.lastCreate.buildings)
              {
                  pBViewBuilding = v;
                  builds.buildingList.Add(v);

                  //get operation logicObj
                  if (App.Instance.LogicSceneMgr.OpMgr==null) continue; //on test case
                  logicObj = (App.Instance.LogicSceneMgr.OpMgr as Operation.CreateBuildingOperation).createdBuilding;
                  if (logicObj == null) continue; //in teach guide

                  // Links the placeholder to its server record in the same way CreateBuilding does
                  // for loaded buildings, so later update and delete results can find it by key.
                  logicObj.DataID = v.key; ;
                  var dataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.SoldierRecruitment) as DataSysSoldierRecruitment;
                  // Set for every created building, whatever its type.
                  dataSys.mCurrBuildingInstanceId = logicObj.DataID;

                  var dataComponent = logicObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
                  dataComponent.viewData = v;
                  logicObj.StateMgr.ChangeToState(LogicObjStateID.BuildingCountdown);

                  // Types 10000008 and 10000010 get a recruitment unit keyed by the building key,
                  // as CreateBuilding gives them on load.
                  if (v.type == 10000008 || v.type == 10000010)
                  {
                      dataSys.AddUnitSoldierInfo(logicObj.DataID);
                  }

                  //sound
                  if (v.timeLeft <= 0)
                  {
                      App.Instance.SoundMgr.Play(AudioResources.build_fall, false, false, 1.0f);
                  }
                  else
                  {
                      App.Instance.SoundMgr.Play(AudioResources.build_up, false, false, 1.0f);
                  }
                              
              }

              // The check uses the type of the last record. When it passes, a new placeholder of
              // the same type is placed at once, so the player can keep building the same type in
              // a row.
              if (CanContinueBuild(pBViewBuilding.type))
              {
                  ((App.Instance.GameStateMgr.CurrentState) as BuildingState).ToCreateBuildingOperation(pBViewBuilding.type);
              }
              else
              {
                  //on teach guide
                  if (App.Instance.NewbieGuideMgr.currentNewbieGuide != null )
                  {
                      // The guide moves on only when its arrow points at the create-confirm
                      // button.
                      if (App.Instance.NewbieGuideMgr.currentNewbieGuide.mArrowDesc.ObjPath == "Camera/Anchor/Panel/MenuPos/ButtonCreateOk")
                      {
                          App.Instance.NewbieGuideMgr.NextStep();
                      }
                  }

                  // Only the config's buildCamera flag is read here; 1 selects the surround camera
                  // effect below.
                  var config = App.Instance.configMgr.GetBuildingConf(pBViewBuilding.type);

                  var ai = App.Instance.LogicSceneMgr.GameCamera.CurCameraAI as NormalCamAI;
                  // A focus id of -1 means no building is focused. The view changes, and the
                  // surround effect is only cached. Otherwise the effect plays at once. Both read
                  // logicObj, and are skipped when the loop left it null.
                  if (ai.CurFocusBuildingId == -1)
                  {
                      ai.ChangeView();
                if (config.buildCamera == 1 && logicObj != null)//for wall and some buildings need camera effect
                {
                    ai.SetCacheSurroundingCenterPosition(logicObj.DisplayObject.transform.position);
                }
                  }
                  else
                  {
                if (config.buildCamera == 1 && logicObj != null)//for wall and some buildings need camera effect
                {
                    ai.PlaySurroundingEffect(logicObj.DisplayObject.transform.position);
                }
                  }

                  (App.Instance.GameStateMgr.CurrentState as BuildingState).ToNormalOperation();
              }

              // Runs after either branch, so the population cap and forbidden tiles include the
              // new building.
              user.SetMaxPopulation(App.Instance.LogicSceneMgr.GetMaxPopulation());
              App.Instance.LogicSceneMgr.ResetForbiddenBuilding();
          }

          /// <summary>
          /// Handles a server delete result. For each record that has a scene object it destroys
          /// the object, removes its recruitment unit and its data record, and for some types
          /// recomputes population.
          /// </summary>
          private void BuildingDelete(GameEvent.Event e)
          {
              Logger.Log("BuildingDelete");
              var user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
              var builds = App.Instance.DataSysMgr.GetDataSys(DataSysID.Buildings) as DataSysBuildings;

              //find destory building. higher and homeland may destory in one cmd
              foreach (com.zenmera.highlordserver.proto.view.PBViewBuilding v in user.lastDelete.buildings)
              {
                  LogicObj logicObj = App.Instance.LogicSceneMgr.GetObjByServerId(v.key);
                  // A record with no matching scene object is skipped entirely, so DelBuilding is
                  // not called for it either.
                  if (logicObj == null) continue;

                  //destory 必须最早入手， 后面有用到product
                  App.Instance.LogicSceneMgr.DestroyLogicObjImm(logicObj.UnitID);

                  var dataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.SoldierRecruitment) as DataSysSoldierRecruitment;
                  // DeleteUnit is called for every deleted building, not only the recruitment
                  // types.
                  dataSys.DeleteUnit(logicObj.DataID);

                  builds.DelBuilding(v);
                // Only type 10000003 and the 14 types 10100001 to 10100014 affect population here.
                // For example, 10100007 triggers the update and 10100015 does not.
                // HarvestConstructResponse uses the same test.
                if (v.type == 10000003 || (v.type >= 10100001 && v.type <= 10100014))
                {
                    user.SetMaxPopulation(App.Instance.LogicSceneMgr.GetMaxPopulation());
                }
              }
          }

          /// <summary>
          /// Decides whether another building of this type may be placed straight away. Every check
          /// runs, and any single failure makes the result false. Cost and required user level come
          /// from the level-0 upgrade config, which is the cost of a new building. For example,
          /// with 500 gold and a cost of 600 the result is false, even if mojo, count and position
          /// all pass.
          /// </summary>
          bool CanContinueBuild(int type)
          {
              bool flag = true;
              //gold
              var user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
              var update = App.Instance.configMgr.GetBuildingUpgradeConf(type, 0);
              int gold = App.Instance.configMgr.GetCostGold(update);
              int mojo = App.Instance.configMgr.GetCostMojo(update);
              if (user.user.gold < gold)
              {
                  flag = false;
              }
              if (user.user.mojo < mojo)
              {
                  flag = false;
              }



              //count
              var count = App.Instance.configMgr.GetBuildingCountConf(type, user.user.level);
              // count.count is the cap for this type at the user's level, and reaching it already
              // blocks. With a cap of 3 and 3 buildings of this type in the scene, the result is
              // false.
              if (App.Instance.LogicSceneMgr.GetBuildingCount(type) >= count.count)
              {
                  flag = false;
              }

              //userlevel
              if (user.user.level < update.userLevel)
              {
                  flag = false;
              }

              //bad position
              if (!App.Instance.LogicSceneMgr.CanPlaceNewBuilding(type))
              {
                  flag = false;
              }

              return flag;
          }

          /// <summary>
          /// Handles a server update result. Each record is first written to the data system and
          /// then dispatched by its new status: 0 goes to HarvestResponse, 2 to ProduceResponse and
          /// 4 to UpgradeResponse. Status 1 and any other value only update the data. Forbidden
          /// tiles are refreshed once after all records.
          /// </summary>
          private void BuildingUpdate(GameEvent.Event evt)
          {
              var user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
              var builds = App.Instance.DataSysMgr.GetDataSys(DataSysID.Buildings) as DataSysBuildings;

              foreach (com.zenmera.highlordserver.proto.view.PBViewBuilding v in user.lastUpdate.buildings)
              {
                  builds.UpdateBuilding(v);
                  if (v.status == 0)
                  {
                      HarvestResponse(v);
                  }
                  else if (v.status == 1)
                  {
                      continue;
                  }
                  else if (v.status == 2)
                  {
                      ProduceResponse(v);
                  }
                  else if (v.status == 4)
                  {
                      UpgradeResponse(v);
                  }
              }

              App.Instance.LogicSceneMgr.ResetForbiddenBuilding();
          }
          /// <summary>
          /// Puts the building into the producing state with the new view data and marks its
          /// recruitment unit active for types 10000008 and 10000010. The key must map to a scene
          /// object and, for those types, to an existing unit.
          /// </summary>
          private void ProduceResponse(com.zenmera.highlordserver.proto.view.PBViewBuilding v)
          {
              LogicObj logicObj =App.Instance.LogicSceneMgr.GetObjByServerId(v.key);
              var p= (logicObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp);
              p.viewData = v;
              logicObj.StateMgr.ChangeToState(LogicObjStateID.BuildingProduce);

          if (v.type == 10000008 || v.type == 10000010)
              {
                  var dataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.SoldierRecruitment) as DataSysSoldierRecruitment;
                  SoldierRecruitmentUnit buildingInfo = dataSys.GetUnit(v.key);
                  buildingInfo.mActive = true;
              }
          }

          /// <summary>
          /// Puts the building into the countdown state, the same state BuildingCreate uses for new
          /// construction.
          /// </summary>
          private void UpgradeResponse(com.zenmera.highlordserver.proto.view.PBViewBuilding v)
          {
              LogicObj logicObj =App.Instance.LogicSceneMgr.GetObjByServerId(v.key);
              var p= (logicObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp);
              p.viewData = v;
              logicObj.StateMgr.ChangeToState(LogicObjStateID.BuildingCountdown);
          }

          /// <summary>
          /// Handles a record whose new status is 0. The switch reads the status held before this
          /// update, because p.viewData still holds the old record at that point. Every branch then
          /// stores the new record. At the end the object is moved to the normal state; after case
          /// 4 that is the rebuilt object, because the old one was destroyed.
          /// </summary>
          private void HarvestResponse(com.zenmera.highlordserver.proto.view.PBViewBuilding v)
          {
              LogicObj logicObj = App.Instance.LogicSceneMgr.GetObjByServerId(v.key);
              var p = (logicObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp);

              switch (p.viewData.status)
              {
                  // The old record was in status 4. The building object is replaced by one built
                  // for the new record.
                  case 4:
                      p.viewData = v;
                      logicObj = HarvestUpgradeResponse(v);
                      break;
                  // The old record was in status 1. Only the population cap may change.
                  case 1:
                      p.viewData = v;
                      HarvestConstructResponse(v);
                      break;
                  // The old record was in status 2. The recruitment unit is reset for the
                  // recruitment types.
                  case 2:
                      p.viewData = v;
                      HarvestProduceResponse(v);
                      break;
                  default:
                      p.viewData = v;
                // viewData already holds the new record here. The state test runs before the
                // change to the normal state below, so it still sees the produce-complete state.
                if (p.viewData.type == 10000002 && logicObj.StateMgr.CurState is SampleBuildingProduceCompleteState)
                {
                    var fx = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("fxs010")) as GameObject;
                    var position = logicObj.DisplayObject.transform.position;
                    // Raises the effect 3 units above the building's position; the Deleter
                    // component is added to the effect as it is spawned.
                    position.y += 3;
                    fx.transform.position =position ;
                    fx.AddComponent<Deleter>();
                    App.Instance.SoundMgr.Play(AudioResources.addresources, false, false, 1.0f);
                }
                      break;
              }
              logicObj.StateMgr.ChangeToState(LogicObjStateID.BuildingNormal);
          }


          /// <summary>
          /// For types 10000008 and 10000010, deactivates and empties the unit's queue, then
          /// deletes and re-adds the unit, so the key ends up with a fresh unit. The unit must
          /// already exist for GetUnit.
          /// </summary>
          private void HarvestProduceResponse(com.zenmera.highlordserver.proto.view.PBViewBuilding v)
          {
              if (v.type == 10000008 || v.type == 10000010)
              {
                  var dataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.SoldierRecruitment) as DataSysSoldierRecruitment;
                  SoldierRecruitmentUnit buildingInfo = dataSys.GetUnit(v.key);
                  buildingInfo.mActive = false;
                  buildingInfo.mProductInfoList.Clear();

                  dataSys.DeleteUnit(v.key);
                  dataSys.AddUnitSoldierInfo(v.key);
              }
          }
          /// <summary>
          /// Recomputes the population cap for the same type set that BuildingDelete checks.
          /// </summary>
          private void HarvestConstructResponse(com.zenmera.highlordserver.proto.view.PBViewBuilding v)
          {
                if (v.type == 10000003 || (v.type >= 10100001 && v.type <= 10100014))
                {
                    var user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
                    user.SetMaxPopulation(App.Instance.LogicSceneMgr.GetMaxPopulation());
                }
          }
          /// <summary>
          /// Replaces an upgraded building's object with a new one built from the new record, and
          /// returns the new object to HarvestResponse.
          /// </summary>
          private LogicObj HarvestUpgradeResponse(com.zenmera.highlordserver.proto.view.PBViewBuilding v)
          {
              LogicObj logicObj = App.Instance.LogicSceneMgr.GetObjByServerId(v.key);

              var operationMgr = App.Instance.LogicSceneMgr.OpMgr as BuildingOperationMgr;
              if (operationMgr != null)
              {
                  // Clears the selection if it points at the object about to be destroyed.
                  if (operationMgr.selectedBuilding == logicObj)
                  {
                      operationMgr.selectedBuilding = null;
                  }
              }

              var p = (logicObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp);

              // originalPos is read before destruction. Writing it into the record's centerX and
              // centerY (world x and z) makes CreateBuilding place the new object at the same
              // spot.
              Vector3 pos = p.originalPos;
              App.Instance.LogicSceneMgr.DestroyLogicObjImm(logicObj.UnitID);
              var dataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.SoldierRecruitment) as DataSysSoldierRecruitment;
                  // The unit is removed before CreateBuilding, which adds a new one for the
                  // recruitment types.
                  dataSys.DeleteUnit(logicObj.DataID);

              v.centerX = pos.x;
              v.centerY = pos.z;

              logicObj = CreateBuilding(v);

              var dataSys2 = App.Instance.DataSysMgr.GetDataSys(DataSysID.BuildingCreate) as DataSysBuildingCreate;
              // Building-create info is rebuilt after the upgrade; InitBuildings does the same on
              // entry.
              dataSys2.InitBuildingCreateInfo();

              var user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
              user.SetMaxPopulation(App.Instance.LogicSceneMgr.GetMaxPopulation());
              return logicObj;
          }
          #endregion

          /// <summary>
          /// Builds the whole city scene. The city level sets both how many terrain pieces start
          /// expanded and the pathfinding level. When the intro CG is pending, the main camera is
          /// hidden and the CG background and beach music play; OnCgOver later reverses this.
          /// Otherwise the newbie guide's step 1 is advanced and city music plays.
          /// </summary>
          public override void Enter(GameStateParam param)
          {
              Logger.Log("Building State Begin...");
              

              //New Operation Mgr
              OperationMgr opMgr = new BuildingOperationMgr();
              // A BuildingOperationMgr is the operation manager in normal mode; ToNormalOperation
              // installs a new one the same way.
              App.Instance.LogicSceneMgr.SetOpMgr(opMgr);

              var user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
              int beginTerrainId = user.user.cityLevel;

              InitCam();
              InitGUI();
              InitTerrain(beginTerrainId);
              InitArena();
              InitPathfinding(beginTerrainId);
              InitBuildings();
              InitMonster();
              CreateAvatars();

              // Both components are removed again in Exit.
              cam.AddComponent<SoldierGoHome>();
              cam.AddComponent<HeroWandering>();

              mode = BuildingMode.normal;

              ShowTerrainExpand();

              gcTime = 6;

              bg = FindCgGo();
              if (App.Instance.Game.NeedPlayCg)
              {
                  cam.SetActive(false);
                  bg.SetActive(true);
                  App.Instance.SoundMgr.Play(MusicResources.beach, 0.6f, true, false);
              }
              else
              {
                  bg.SetActive(false);

                  //on teach guide
                  if (App.Instance.NewbieGuideMgr.currentNewbieStep == 1)
                  {
                      App.Instance.NewbieGuideMgr.NextStep();
                  }

                  App.Instance.SoundMgr.Play(MusicResources.city, 0.6f, true, false);
              }
          }

          /// <summary>
          /// Scans every GameObject in the scene, logs the name of each one that has a MeshCollider
          /// and disables that collider.
          /// </summary>
          private void DisabelMeshCollider()
          {
              foreach (GameObject it in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>())
              {
                  var mCollider = it.GetComponent<MeshCollider>();
                  if (mCollider != null)
                  {
                      Logger.LogError(it.name);
                      mCollider.enabled = false;
                  }
              }
          }

          /// <summary>
          /// Opens the hero-choose frame; OnCgOver calls it once the CG ends.
          /// </summary>
          void InitNameFrame()
          {
                  App.Instance.GUIFrameMgr.Active(GUIFrameID.HeroChoose);
          }

          /// <summary>
          /// The isWaiting argument is not used; the method only sends the choose-hero request.
          /// </summary>
          void ChooseHero(bool isWaiting)
          {
              Http_Login_Sender.SendChooseHeroRequest();
          }

          /// <summary>
          /// Shows the terrain-expansion success frame once after a city level-up. The config is
          /// looked up for the level after oldCityLevel with a fixed second argument of 5; for
          /// example, oldCityLevel 2 gives GetEnlargeInstanceConf(3, 5). oldCityLevel catches up to
          /// cityLevel only when the frame is shown, but the level-up flag is cleared either way.
          /// </summary>
          void ShowTerrainExpand()
          {
              var dataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
              bool needToDisplay = dataSys.isCityLevelUp;
              if (needToDisplay)
              {
                  //to show congratulations 
                  var conf = App.Instance.configMgr.GetEnlargeInstanceConf(dataSys.oldCityLevel + 1, 5);

                  if (conf != null && !string.IsNullOrEmpty(conf.sucessHintID))
                  {
                      ExpandTerrainWinFrame.instance.expandGoldDesc = App.Instance.TextMgr.GetMutiText(conf.sucessHintID);
                      App.Instance.GUIFrameMgr.Active(GUIFrameID.ExpandTerrainWin);

                      dataSys.oldCityLevel = dataSys.user.cityLevel;
                  }

                  dataSys.isCityLevelUp = false;
              }
          }

          /// <summary>
          /// Creates the map monster for the next city level and the user's current enlarge
          /// progress. It returns quietly when there is no such config, and logs and returns when
          /// the warrior config at level 0 is missing.
          /// </summary>
          public void InitMonster()
          {
              var user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
              var conf = App.Instance.configMgr.GetEnlargeInstanceConf(user.user.cityLevel + 1, user.user.enlargeProgress);
              if (conf == null)
              {
                  return;
              }
              var ICConf = App.Instance.configMgr.GetWarriorConf(conf.mapMasterId, 0);
              if (ICConf == null)
              {
                  Logger.LogError(conf.mapMasterId);
                  Logger.LogError("WConf is null");
                  return;
              }

              LogicObjFactory.CreateMonster(SysUtil.CreateGUID(), ICConf.model, ICConf.texture, ICConf.sceneSize, ICConf.shadowX, ICConf.shadowY);
          }

          /// <summary>
          /// Creates terrain objects from scene objects "m1" to "m12", expands pieces 1 to
          /// beginTerrainId, and marks the next piece as ready. For example, city level 3 expands
          /// pieces 1, 2 and 3 and makes piece 4 ready.
          /// </summary>
          public void InitTerrain(int beginTerrainId)
          {
              for (int i = 1; i <= 12; i++) //Total is 12
              {
                  GameObject go = GameObject.Find("m" + i);
                  LogicObjFactory.CreateTerrain( go,i);
              }

              for (int i = 1; i < beginTerrainId + 1; i++)
              {
                  App.Instance.LogicSceneMgr.ExpandTerrain(i);
              }

              LogicObj logicObj = App.Instance.LogicSceneMgr.GetTerrainObj(beginTerrainId + 1);
              // The null check covers a city level that has no next piece.
              if (logicObj != null)
              {
                  logicObj.StateMgr.ChangeToState(LogicObjStateID.TerrainReady);
              }
          }

          public void InitArena()
          {
              GameObject arenaGo = GameObject.Find("Commandpost");
              LogicObjFactory.CreateArena(arenaGo);
          }

          /// <summary>
          /// Spawns two worker avatars at twice their normal scale.
          /// </summary>
          public void CreateAvatars()
          {
              LogicObj logicObj = LogicObjFactory.CreateSampleAvatar(SysUtil.CreateGUID(), "NewWorker1");
              logicObj.DisplayObject.transform.localScale = new Vector3(2f, 2f, 2f);

              logicObj = LogicObjFactory.CreateSampleAvatar(SysUtil.CreateGUID(), "NewWorker2");
              logicObj.DisplayObject.transform.localScale = new Vector3(2f, 2f, 2f);
          }

          /// <summary>
          /// Builds the building UI and shows MainUI unless the CG is pending, in which case
          /// OnCgOver shows it later. It then opens any queued frame, handles the stored frames,
          /// and starts naming and first-hero selection for a new user.
          /// </summary>
          private void InitGUI()
          {
              GUIFrameFact.BuildBuildingUI();

              if (!App.Instance.Game.NeedPlayCg)
              {
                  App.Instance.GUIFrameMgr.Active(GUIFrameID.MainUI);
                  MainUIFrame.mThis.NormalState();
              }

              OpenCachedFrame();

              var user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
              bool needToShow = user.isCityLevelUp;

              //save badk frames
              if (needToShow)
              {
                  App.Instance.GUIFrameMgr.ClearFrameNeedRestoreStack();
              }
              else
              {
                  App.Instance.GUIFrameMgr.PopStoreFrame();
              }

              // A new user names the player and gets the first hero.
              if (App.Instance.Game.generatedName)
              {
                  App.Instance.GUIFrameMgr.Active(GUIFrameID.CreateName);
              }
              if (user.user.heroes.Count == 0)
              {
                  ChooseHero(false);
              }
          }

          /// <summary>
          /// Called from Exit after MainUI has been deactivated.
          /// </summary>
          private void DestoryGui()
          {
              App.Instance.GUIFrameMgr.CloseAllActiveFrm();
          }

          /// <summary>
          /// Creates one scene object for each record in buildingList. Build-create info and the
          /// population cap are computed only after all buildings exist, and soldiers are cached
          /// for types 10000008 and 10000010.
          /// </summary>
          private void InitBuildings()
          {
              var builds = App.Instance.DataSysMgr.GetDataSys(DataSysID.Buildings) as DataSysBuildings;
              foreach (com.zenmera.highlordserver.proto.view.PBViewBuilding v in builds.buildingList)
              {
                  CreateBuilding(v);
              }

              var buildcreate = App.Instance.DataSysMgr.GetDataSys(DataSysID.BuildingCreate) as DataSysBuildingCreate;
              buildcreate.InitBuildingCreateInfo();

              var user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
              user.SetMaxPopulation(App.Instance.LogicSceneMgr.GetMaxPopulation());

              var troopCntrInfos = App.Instance.DataSysMgr.GetDataSys(DataSysID.SoldierRecruitment) as DataSysSoldierRecruitment;
              troopCntrInfos.CacheSoldier(10000008);
              troopCntrInfos.CacheSoldier(10000010);
          }


          /// <summary>
          /// Creates the scene object for one server record. Server centerX and centerY become
          /// world x and z at height 0, and that position is also kept in originalPos. The key goes
          /// into DataID and the record into viewData. Recruitment types get a unit, and a record
          /// in status 2 has its production queue rebuilt from its productions list.
          /// </summary>
          static LogicObj CreateBuilding(com.zenmera.highlordserver.proto.view.PBViewBuilding showBuilding)
          {
              LogicObj logicObj = LogicObjFactory.CreateSampleBuilding(SysUtil.CreateGUID(), showBuilding.type, showBuilding.level);
              Vector3 pos = new Vector3((float)(showBuilding.centerX), 0, (float)(showBuilding.centerY));
              logicObj.DisplayObject.transform.position = pos;
              logicObj.DataID = showBuilding.key;

              var p = (logicObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp);
              p.viewData = showBuilding;
              p.originalPos = pos;

              if (showBuilding.type == 10000008 || showBuilding.type == 10000010)
              {
                  var dataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.SoldierRecruitment) as DataSysSoldierRecruitment;
                  dataSys.AddUnitSoldierInfo(showBuilding.key);

                  if (showBuilding.status == 2)
                  {
                      // Sum of every queued entry's full time, used below to work out how much of
                      // the queue has already passed.
                      float totalUsetime = 0;
                      SoldierRecruitmentUnit buildingInfo = dataSys.GetUnit(showBuilding.key);
                      buildingInfo.mActive = false;
                      buildingInfo.mProductInfoList.Clear();
                      foreach (com.zenmera.highlordserver.proto.view.PBViewBuilding.PBViewBuildingProduction pr in showBuilding.productions)
                      {
                          Logger.Log("highlordserver.proto.view.PBViewBuilding.PBViewBuildingProduction");
                          var warrior = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
                          int level = warrior.GetSoldierProductLevel(pr.production);

                          SoldierProduceInfo spInfo = new SoldierProduceInfo();
                          var buildingPC = App.Instance.configMgr.GetBuildingProductionConf(showBuilding.type, level, pr.production);
                          spInfo.mCount = pr.productionCount;
                          // An entry's total time is its per-soldier useTime multiplied by its
                          // count; both interval fields start at a single useTime.
                          spInfo.mHarvestTime = buildingPC.useTime * spInfo.mCount;
                          spInfo.mCreaterInterTime = buildingPC.useTime;
                          spInfo.mInterTime = buildingPC.useTime;
                          totalUsetime += spInfo.mHarvestTime;

                          spInfo.mSoldierId = pr.production;
                          spInfo.mSoldierUUID = showBuilding.key;

                          var archer = App.Instance.configMgr.GetWarriorConf(spInfo.mSoldierId, 0);
                          // Each soldier's population use comes from its warrior config at level
                          // 0.
                          spInfo.mUseUnit = archer.population;

                          buildingInfo.mProductInfoList.Add(spInfo);
                      }
                      // An empty productions list leaves the unit inactive. Otherwise only the
                      // first entry's remaining interval is reduced by the elapsed time,
                      // totalUsetime minus timeLeft. Example: entries of 3×10 and 2×5 give a total
                      // of 40. With timeLeft 35, 5 has elapsed, so the first interval becomes 10 −
                      // 5 = 5.
                      if (buildingInfo.mProductInfoList.Count > 0)
                      {
                          buildingInfo.mProductInfoList[0].mCreaterInterTime = buildingInfo.mProductInfoList[0].mInterTime - (totalUsetime - showBuilding.timeLeft);
                          buildingInfo.mActive = true;
                      }
                  }
              }
              return logicObj;
          }

          /// <summary>
          /// The three finders look up scene objects by name; GameObject.Find returns null when no
          /// active object has that name.
          /// </summary>
          GameObject FindMainCameraGo()
          {
              return GameObject.Find("Main Camera");
          }

          GameObject FindCgCameraGo()
          {
              return GameObject.Find("CGCamera");
          }

          GameObject FindCgGo()
          {
              return GameObject.Find("CityCG");
          }
          /// <summary>
          /// Creates an overlay camera that copies the game camera. Depth 100 with a depth-only
          /// clear draws it over the scene, and it renders only the HighLight layer. It starts
          /// disabled, follows the game camera as a child and is stored as LogicCameraUI.
          /// </summary>
          private void InitHighLightCam()
          {
              var go = new GameObject("HighLightCamera");
              var camera = go.AddComponent<UnityEngine.Camera>();
              camera.CopyFrom(App.Instance.LogicSceneMgr.GameCamera.UnityCamera);
              camera.depth = 100;
              camera.clearFlags = CameraClearFlags.Depth;
              camera.cullingMask = 1 << LayerMask.NameToLayer("HighLight");
              camera.enabled = false;
              camera.transform.parent = App.Instance.LogicSceneMgr.GameCamera.UnityCamera.gameObject.transform;
              App.Instance.LogicSceneMgr.LogicCameraUI = camera;
          }

          /// <summary>
          /// Takes the scene's "Main Camera" as cam, limits UI events to the BuildingMenu layer,
          /// and starts the normal camera AI from the camera's current transform and clip planes.
          /// The AI uses a focal distance of 30, a radius of 2.5 and no rotation around the focus.
          /// </summary>
          private void InitCam()
          {
              cam = FindMainCameraGo();

              UICamera uica = cam.AddComponent<UICamera>();

              int maskLayer = 1 << LayerMask.NameToLayer("BuildingMenu");
              uica.eventReceiverMask = (LayerMask)(maskLayer);

              App.Instance.LogicSceneMgr.GameCamera.UnityCamera = cam.GetComponent<UnityEngine.Camera>();

              NormalCamAIParam param = new NormalCamAIParam();
              param.CamPos = cam.transform.localPosition;
              param.CamRot = cam.transform.localRotation;
              param.CamNear = App.Instance.LogicSceneMgr.GameCamera.UnityCamera.nearClipPlane;
              param.CamFar = App.Instance.LogicSceneMgr.GameCamera.UnityCamera.farClipPlane;
              param.focalDis = 30;
              param.focalRadius = 2.5f;
              param.IsShouldRotateAroundFocus = false;

              App.Instance.LogicSceneMgr.GameCamera.ActiveCameraAI((int)CamAID.NormalCamAID, param);
              App.Instance.LogicSceneMgr.GameCamera.UpdateCameraAI((int)CamAID.NormalCamAID, param);

              var ai = App.Instance.LogicSceneMgr.GameCamera.CurCameraAI as NormalCamAI; ;
              // Starts with focus id 1, not -1, which BuildingCreate reads as "no building
              // focused".
              ai.CurFocusBuildingId = 1;
          }

          /// <summary>
          /// Adds the pathfinding manager to the "APath" scene object and starts it for the given
          /// city level.
          /// </summary>
          private void InitPathfinding(int cityLevel)
          {
              GameObject pathFindGo = GameObject.Find("APath");
              PathfindingManager pathFinding = pathFindGo.AddComponent<PathfindingManager>();
              pathFinding.Initiate(cityLevel);
          }

          /// <summary>
          /// Ends the intro CG: hides the CG camera if present, turns the main camera back on,
          /// clears NeedPlayCg, hides the background and shows MainUI. It then opens hero selection
          /// and switches to city music.
          /// </summary>
          public void OnCgOver()
          {
              GameObject cgCameraGo = FindCgCameraGo();
              if (cgCameraGo != null)
              {
                  cgCameraGo.SetActive(false);
              }

              cam.SetActive(true);
              App.Instance.Game.NeedPlayCg = false;

              bg.SetActive(false);
              App.Instance.GUIFrameMgr.Active(GUIFrameID.MainUI);
              MainUIFrame.mThis.NormalState();

              InitNameFrame();

              App.Instance.SoundMgr.Play(MusicResources.city, 0.6f, true, false);
          }

          /// <summary>
          /// gcTime can end slightly below zero after the last frame's subtraction; after that it
          /// stays where it is.
          /// </summary>
          public override void Update()
          {
              if (gcTime > 0)
              {
                  gcTime -= App.Instance.Clock.ElapsedTimeFloat;
              }
          }

          /// <summary>
          /// Removes the components Enter added to cam and sends building transform changes to the
          /// server before the GUI is closed.
          /// </summary>
          public override void Exit()
          {
              Radical.RemoveComponent(cam, typeof(SoldierGoHome));
              Radical.RemoveComponent(cam, typeof(HeroWandering));

              Http_Building_Sender.SendBuildingTransformChangeRequest();

              App.Instance.GUIFrameMgr.DeActive(GUIFrameID.MainUI, false);

              DestoryGui();
          }

          /// <summary>
          /// Starts placing a new building of the given type. An existing CreateBuildingOperation
          /// is reused, which is the case when BuildingCreate chains builds; otherwise a new one is
          /// installed. A level-0 placeholder becomes its createdBuilding.
          /// </summary>
          public void ToCreateBuildingOperation(int type)
          {
              OperationMgr curOpMgr = App.Instance.LogicSceneMgr.OpMgr;
              CreateBuildingOperation cOpMgr = null;
              if (!(curOpMgr is CreateBuildingOperation))
              {
                  cOpMgr = new CreateBuildingOperation();
                  App.Instance.LogicSceneMgr.SetOpMgr(cOpMgr);
              }
              else
              {
                  cOpMgr = (curOpMgr as CreateBuildingOperation);
              }


              Guid id = Guid.NewGuid();
              cOpMgr.createdBuilding = LogicObjFactory.CreateSampleBuilding(SysUtil.CreateGUID(), type, 0);
              cOpMgr.createdBuilding = cOpMgr.createdBuilding;

              Vector3 pos = App.Instance.LogicSceneMgr.FindFreeBuildingPos(cOpMgr.createdBuilding);

              // Vector3.zero from FindFreeBuildingPos means no free spot was found. In that case
              // the placeholder goes where the camera's forward ray meets the terrain, with x and
              // z truncated to whole numbers (12.7 becomes 12, −3.4 becomes −3), and originalPos
              // is not set.
              if (pos != Vector3.zero)
              {
                  cOpMgr.createdBuilding.DisplayObject.transform.position = pos;
                  var dc = (cOpMgr.createdBuilding.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp);
                  dc.originalPos = pos;
              }
              else
              {
                  Ray ray = new Ray(App.Instance.LogicSceneMgr.GameCamera.UnityCamera.transform.position, App.Instance.LogicSceneMgr.GameCamera.UnityCamera.transform.forward);
                  pos = App.Instance.LogicSceneMgr.GetTerrainInsect(ray);
                  cOpMgr.createdBuilding.DisplayObject.transform.position = new Vector3((int)pos.x, pos.y, (int)pos.z);
              }

              var sb = cOpMgr.createdBuilding.StateMgr.ChangeToState(LogicObjStateID.BuildingCreating) as SampleBuildingCreatingState;

              // An invalid position disables the confirm button; a valid one enables it and sets
              // camMoved.
              if (App.Instance.LogicSceneMgr.IsForbidenBuild(pos, cOpMgr.createdBuilding))
              {
                  sb.BtnFlag = false;
              }
              else
              {
                  sb.BtnFlag = true;
                  sb.camMoved = true;
              }

              this.mode = BuildingMode.create;

              MainUIFrame frame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.MainUI) as MainUIFrame;
              frame.CreateState();
          }


          /// <summary>
          /// Enters move mode. Current positions are saved so RestoreAllBuildingPos can undo moves,
          /// and every ground marker is shown. With a null object the current operation manager
          /// stays; otherwise a TranslateBuildingOperation for that object is installed and the
          /// object moves to the transforming state. The city UI then replaces MainUI and Bag.
          /// </summary>
          public void ToTranslateOperation(LogicObj logicObj)
          {
              this.mode = BuildingMode.translate;
              StoreAllBuildingPos();
              ShowAllBuildingsGrounds();
              if (logicObj != null)
              {
                  TranslateBuildingOperation op = new TranslateBuildingOperation(logicObj);
                  App.Instance.LogicSceneMgr.SetOpMgr(op);
                  logicObj.StateMgr.ChangeToState(LogicObjStateID.BuildingTransforming);
              }


              //to state
              var frame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.CityMainUI) as CityMainUIFrame;
              frame.TransformState();
              App.Instance.GUIFrameMgr.DeActive(GUIFrameID.Bag, false);
              App.Instance.GUIFrameMgr.DeActive(GUIFrameID.MainUI, false);


              App.Instance.GUIFrameMgr.Active(GUIFrameID.CityMainUI);
          }

          /// <summary>
          /// Installs a new BuildingOperationMgr on every call, replacing any create or translate
          /// manager. It then hides ground markers and brings back MainUI in its normal state.
          /// </summary>
          public void ToNormalOperation()
          {
              this.mode = BuildingMode.normal;
              OperationMgr op = new BuildingOperationMgr();
              App.Instance.LogicSceneMgr.SetOpMgr(op);

              HideAllBuildingsGrounds();

              MainUIFrame frame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.MainUI) as MainUIFrame;
              frame.NormalState();
              App.Instance.GUIFrameMgr.Active(GUIFrameID.MainUI);
              App.Instance.GUIFrameMgr.DeActive(GUIFrameID.CityMainUI, false);
          }

          /// <summary>
          /// Takes the first building in buildingsToBox, returns it to the normal state and removes
          /// it from the list; an empty list is only logged.
          /// </summary>
          public void OutOfBag()
          {
              var builds = App.Instance.DataSysMgr.GetDataSys(DataSysID.Buildings) as DataSysBuildings;
              if (builds.buildingsToBox.Count > 0)
              {
                  LogicObj logicObj = builds.buildingsToBox[0];
                  logicObj.StateMgr.ChangeToState(LogicObjStateID.BuildingNormal);
                  builds.buildingsToBox.Remove(logicObj);
              }
              else
              {
                  Logger.Log("Bag is empty");
              }
          }

          public override void OnGUI()
          {
          }


          /// <summary>
          /// Clears the map first, so it holds only the current buildings, keyed by UnitID with
          /// their world positions.
          /// </summary>
          public void StoreAllBuildingPos()
          {
              var builds = App.Instance.DataSysMgr.GetDataSys(DataSysID.Buildings) as DataSysBuildings;
              builds.uiPositionMap.Clear();
              List<LogicObj> lst = App.Instance.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.BuildingType);
              foreach (LogicObj logicObj in lst)
              {
                  builds.uiPositionMap.Add(logicObj.UnitID, logicObj.DisplayObject.transform.position);
              }
          }

          /// <summary>
          /// Objects that no longer exist are skipped. The map is cleared afterwards, so one
          /// snapshot can be restored only once.
          /// </summary>
          public void RestoreAllBuildingPos()
          {
              var builds = App.Instance.DataSysMgr.GetDataSys(DataSysID.Buildings) as DataSysBuildings;
              foreach (string id in builds.uiPositionMap.Keys)
              {
                  LogicObj logicObj = App.Instance.LogicSceneMgr.GetObj(id);
                  if (logicObj != null)
                  {
                      logicObj.DisplayObject.transform.position = builds.uiPositionMap[id];
                  }
              }

              builds.uiPositionMap.Clear();
          }

          /// <summary>
          /// Ground markers are shown for every building; the argument passed to ShowGround is 0.
          /// </summary>
          public void ShowAllBuildingsGrounds()
          {
              List<LogicObj> lst = App.Instance.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.BuildingType);
              foreach (LogicObj logicObj in lst)
              {
                  var dataC = (logicObj.GetComp(LogicObjCompID.BuildingData)) as SampleBuildingDataComp;
                  dataC.ShowGround(0);
              }
          }

          public void HideAllBuildingsGrounds()
          {
              List<LogicObj> lst = App.Instance.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.BuildingType);
              foreach (LogicObj logicObj in lst)
              {
                  var dataC = (logicObj.GetComp(LogicObjCompID.BuildingData)) as SampleBuildingDataComp;
                  dataC.HideGround();
              }
          }


          /// <summary>
          /// Acts only while a TranslateBuildingOperation is active. Every building not in the
          /// to-bag state is moved to the transforming state.
          /// </summary>
          public void AllObjToTransformState()
          {
              if (App.Instance.LogicSceneMgr.OpMgr is TranslateBuildingOperation)
              {
                  List<LogicObj> lst = App.Instance.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.BuildingType);
                  foreach (LogicObj logicObj in lst)
                  {
                      if (!(logicObj.StateMgr.CurState is SampleBuildingToBagState))
                      {
                          logicObj.StateMgr.ChangeToState(LogicObjStateID.BuildingTransforming);
                      }
                  }

                  CityMainUIFrame frame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.CityMainUI) as CityMainUIFrame;
                  frame.ToAllTransformState();
              }
          }

          /// <summary>
          /// Acts only while a TranslateBuildingOperation is active. It selects buildings of the
          /// same type that share the current building's exact world x or z, including the current
          /// building itself. Example: with the base at (10, 0, 4), buildings of that type at (10,
          /// 0, 8) and (11, 0, 4) are selected, and one at (11, 0, 5) is not.
          /// </summary>
          public void ToSelectRowState()
          {
              if (App.Instance.LogicSceneMgr.OpMgr is TranslateBuildingOperation)
              {
                  LogicObj baseObj = (App.Instance.LogicSceneMgr.OpMgr as TranslateBuildingOperation).CurLogicObj;
                  var dataC = (baseObj.GetComp(LogicObjCompID.BuildingData)) as SampleBuildingDataComp;
                  List<LogicObj> lst = App.Instance.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.BuildingType);
                  foreach (LogicObj logicObj in lst)
                  {
                      if (!(logicObj.StateMgr.CurState is SampleBuildingToBagState))
                      {
                          var logicdataC = (logicObj.GetComp(LogicObjCompID.BuildingData)) as SampleBuildingDataComp;
                          if (baseObj.DisplayObject.transform.position.x == logicObj.DisplayObject.transform.position.x ||
                                      baseObj.DisplayObject.transform.position.z == logicObj.DisplayObject.transform.position.z)
                          {
                              if (dataC.viewData.type == logicdataC.viewData.type)
                              {
                                  logicObj.StateMgr.ChangeToState(LogicObjStateID.BuildingTransforming);
                              }
                          }
                      }
                  }

                  CityMainUIFrame frame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.CityMainUI) as CityMainUIFrame;
                  frame.ToSelectRowState();
              }
              
          }

          /// <summary>
          /// Rebuilds buildingList from the scene. Each object's world x and z are written back
          /// into its record's centerX and centerY, the reverse of CreateBuilding, so records
          /// without a scene object drop out of the list.
          /// </summary>
          private void SaveLocalBuildingData()
          {
              List<LogicObj> lst = App.Instance.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.BuildingType);
              var dataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Buildings) as DataSysBuildings;
              dataSys.buildingList.Clear();
              foreach (LogicObj logicObj in lst)
              {
                  var dataC = (logicObj.GetComp(LogicObjCompID.BuildingData)) as SampleBuildingDataComp;
                  dataC.viewData.centerX = logicObj.DisplayObject.transform.position.x;
                  dataC.viewData.centerY = logicObj.DisplayObject.transform.position.z;
                  dataSys.buildingList.Add(dataC.viewData);
              }
          }
    }
}
