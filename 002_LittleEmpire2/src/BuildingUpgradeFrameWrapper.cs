/*
 * Fills a building-upgrade panel for one building's next level from config lookups: name, title,
 * gold and time cost, icon, and whether the player's level allows the upgrade. The building id
 * picks one of four info groups. The barracks group looks for a soldier unlocked at the next level
 * and requests its mesh, texture and animation assets asynchronously. Each load callback stores
 * its asset and calls ResReadyNotify, which builds the preview model only after all three have
 * arrived while the panel is active. BuildingUpgradeFrameInit first destroys any earlier model,
 * and OnDestroy frees the material copy made for it.
 */
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.GameLogic.DataSystem;
using com.zenmera.highlordserver.proto.config;

using UnityEngine;

/// <summary>
/// Key type for the unlock list; because it does not override Equals, each instance is a distinct
/// dictionary key even when level and id match.
/// </summary>
public class UpgardeInfo
{
 public int level;
 public int id;
}

public class BuildingUpgradeFrameWrapper : MonoBehaviour
{
 public GameObject Grid;
 public GameObject UpgradeItem;
 public UILabel Name;
 public GameObject CostGold;
 public GameObject CostTime;
 public UILabel Title;
 public UILabel UpgradeLabel;
 /// <summary>
 /// Unlock-list items keyed by their UpgardeInfo instance; UnlockUpgradeListClear destroys and
 /// empties them.
 /// </summary>
 public Dictionary<UpgardeInfo, GameObject> Objs = new Dictionary<UpgardeInfo, GameObject>();

 public GameObject UpgradeBtn;

 public GameObject textureUI;

 public GameObject BarracksGroup;
 public GameObject TrainingInstituteGroup;
 public GameObject GoldmineGroup;
 public GameObject HouseGroup;


 //  BarracksGroup

 public GameObject SoldierRoot;

 /// <summary>
 /// Production id found by GetNewSoldier, or -1 when there is none; ResReadyNotify reads it again
 /// for the model's scale and facing, so it must still match the assets being loaded.
 /// </summary>
 private int newSoldierProductionId = 0;
 /// <summary>
 /// Set by the animation prefab callback; together with isMeshLoadOk and isTextureLoadOk it gates
 /// model creation in ResReadyNotify.
 /// </summary>
 private bool isModelLoadOk = false;
 private Object m_handlerAni;

 private BuildingUpgradeInfoData currentBuildingInfo;

 private GameObject m_model = null;

 public GameObject NewIcon;

 public GameObject NewSoldier;

 private bool isMeshLoadOk = false;

 private Object m_handlerMesh;

 private bool isTextureLoadOk = false;
 private Object m_handlerTexture;

 public UILabel SoldierSpace;
 public UILabel SoldierSpace2;
 public UILabel NewSoldierName;

 /// <summary>
 /// Material taken from SkinnedMeshRenderer.material, which Unity instantiates per renderer, so it
 /// is destroyed explicitly in OnDestroy.
 /// </summary>
 private Material _ModelMat = null;

 //Goldmine

 public UISprite GoldIcon;

 public UILabel GoldTitle;
 public UILabel GoldTitleStore;
 public UILabel GoldCur;
 public UILabel GoldCurValue;
 public UILabel GoldNext;
 public UILabel GoldNextValue;

 //House

 public UILabel PopulationTitle;
 public UILabel PopulationCurValue;
 public UISprite PopulationIcon;
 public UILabel PopulationNextValue;

 void OnDestroy()    // 自己加上的销毁函数   
 {
  if (_ModelMat != null)
  {
   DestroyImmediate(_ModelMat);
   _ModelMat = null;
  }
 }



 void UnlockUpgradeListClear()
 {
  if (Objs.Count == 0)
   return;

  foreach (GameObject obj in Objs.Values)
  {
   GameObject.Destroy(obj);
  }
  Objs.Clear();
 }

 void AddUpgradeItem(UpgardeInfo buildingInfoData)
 {
  GameObject upgradeItem = GameObject.Instantiate(UpgradeItem) as GameObject;
  upgradeItem.SetActive(true);
  upgradeItem.transform.parent = Grid.transform;
  upgradeItem.transform.localPosition = Vector3.zero;
  upgradeItem.transform.localScale = Vector3.one;
  // DontRequireReceiver means a clone with no InitUnLockUpgradeItem handler raises no error.
  upgradeItem.SendMessage("InitUnLockUpgradeItem", buildingInfoData, SendMessageOptions.DontRequireReceiver);

  Objs.Add(buildingInfoData, upgradeItem);
 }

 public void BuildingUpgradeFrameInit(BuildingUpgradeInfoData currentData)
 {
  // Clears the preview model and load flags first, so assets from a building shown earlier cannot
  // combine with the new ones.
  DestroyModel();

  currentBuildingInfo = currentData;

  string titleText = App.Instance.TextMgr.GetMutiText("text_290");
  // The title shows the current level plus two; for example, buildingLevel 3 fills {0} with 5.
  titleText = titleText.Replace("{0}", (currentData.buildingLevel + 2).ToString());
  Title.text = titleText;

  // Cost, time and the level requirement all come from the upgrade entry for the next level,
  // buildingLevel + 1.
  PBBuildingUpgradeConf pbBuildingUpgradeConf = App.Instance.configMgr.GetBuildingUpgradeConf(currentData.buildingId, currentData.buildingLevel + 1);
  PBBuildingConf pbBuildingConf = App.Instance.configMgr.GetBuildingConf(currentData.buildingId);
  Name.text = App.Instance.TextMgr.GetMutiText(pbBuildingConf.nameId);
  ////CostGold
  UILabel costGold = CostGold.GetComponent<UILabel>();
  costGold.text = App.Instance.configMgr.GetCostGold(pbBuildingUpgradeConf).ToString();
  DataSysUser tmpUserData = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
  // The cost text turns orange-red, RGB (1, 0.25, 0), when the user's gold is below the cost, and
  // white otherwise.
  if (tmpUserData.user.gold < App.Instance.configMgr.GetCostGold(pbBuildingUpgradeConf))
  {
   costGold.color = new Color((float)255 / 255, (float)64 / 255, (float)0);
  }
  else
  {
   costGold.color = Color.white;
  }
  ////CostTime
  costGold = CostTime.GetComponent<UILabel>();
  // useTime is taken as seconds and formatted by SecToStr.
  costGold.text = SysUtil.SecToStr((int)pbBuildingUpgradeConf.useTime);

  // NewIcon is shown when the next level's icon name differs from the current level's.
  if (IsNewIcon())
  {
   NewIcon.SetActive(true);
   pbBuildingUpgradeConf = App.Instance.configMgr.GetBuildingUpgradeConf(currentData.buildingId, currentData.buildingLevel + 1);
  }
  else
  {
   NewIcon.SetActive(false);
  }

  UISprite uiSprite = textureUI.GetComponent<UISprite>();
  // The preview sprite uses the next level's icon.
  uiSprite.spriteName = pbBuildingUpgradeConf.icon;

  // Exact building ids choose the info group; any other id leaves all four groups as they were.
  if (currentData.buildingId == 10000008 || currentData.buildingId == 10000010)
  {
   InitBarracksGroup();
  }
  else if (currentData.buildingId == 10000011 || currentData.buildingId == 10000013)
  {
   InitTrainingInstituteGroup();
  }
  else if (currentData.buildingId == 10000002)
  {
   InitGoldmineGroup();
  }
  else if (currentData.buildingId == 10000004 || currentData.buildingId == 10000003)
  {
   InitHouseGroup();
  }

  DataSysUser userdata = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
  PBBuildingUpgradeConf buildingLevelUpConfig = App.Instance.configMgr.GetBuildingUpgradeConf(currentData.buildingId, currentData.buildingLevel + 1);
  // When the user's level is below the next level's userLevel, a requirement message replaces the
  // upgrade button. The message inserts userLevel + 1, so a required 8 shows as 9.
  if (userdata.user.level < buildingLevelUpConfig.userLevel)
  {
   string resContents = App.Instance.TextMgr.GetMutiText("text_192");
   resContents = resContents.Replace("{0}", (buildingLevelUpConfig.userLevel + 1).ToString());
   UpgradeLabel.gameObject.SetActive(true);
   UpgradeLabel.text = resContents;
   UpgradeBtn.SetActive(false);
  }
  else
  {
   UpgradeLabel.gameObject.SetActive(false);
   UpgradeBtn.SetActive(true);
  }
 }

 /// <summary>
 /// Destroys the model if there is one and clears the load flags, so the next build waits for a
 /// fresh set of assets.
 /// </summary>
 void DestroyModel()
 {
  if (m_model != null)
  {
   DestroyImmediate(m_model);
   m_model = null;
  }
  m_handlerMesh = null;
  m_handlerTexture = null;
  m_handlerAni = null;
  isMeshLoadOk = false;
  isTextureLoadOk = false;
  isModelLoadOk = false;
 }

 /// <summary>
 /// Compares the icon strings of the current and next level entries; two null icons count as equal,
 /// so the result is false.
 /// </summary>
 private bool IsNewIcon()
 {
  bool isSameIcon = false;
  PBBuildingUpgradeConf tmpUpgradeComfig = App.Instance.configMgr.GetBuildingUpgradeConf(currentBuildingInfo.buildingId, currentBuildingInfo.buildingLevel);
  string icon1 = tmpUpgradeComfig.icon;

  tmpUpgradeComfig = App.Instance.configMgr.GetBuildingUpgradeConf(currentBuildingInfo.buildingId, currentBuildingInfo.buildingLevel + 1);
  string icon2 = tmpUpgradeComfig.icon;

  isSameIcon = (string.Equals(icon1, icon2));
  return !isSameIcon;
 }

 void InitBarracksGroup()
 {
  BarracksGroup.SetActive(true);
  TrainingInstituteGroup.SetActive(false);
  GoldmineGroup.SetActive(false);
  HouseGroup.SetActive(false);

  // The soldier capacity labels show produceSoldierCount for the current and the next level.
  PBBuildingUpgradeConf currentUpConfig = App.Instance.configMgr.GetBuildingUpgradeConf(currentBuildingInfo.buildingId, currentBuildingInfo.buildingLevel);
  PBBuildingUpgradeConf nextUpConfig = App.Instance.configMgr.GetBuildingUpgradeConf(currentBuildingInfo.buildingId, currentBuildingInfo.buildingLevel + 1);
  SoldierSpace.text = currentUpConfig.produceSoldierCount.ToString();

  SoldierSpace2.text = nextUpConfig.produceSoldierCount.ToString();

  // -1 means no soldier unlocks at the next level, and the new-soldier panel is hidden.
  newSoldierProductionId = GetNewSoldier();
  if (newSoldierProductionId != -1)
  {
   NewSoldier.SetActive(true);
   // The warrior config at level 0 supplies the display name, the model name and the texture name.
   PBWarriorConf pbCur = App.Instance.configMgr.GetWarriorConf(newSoldierProductionId,0);
   string texture = pbCur.texture;
   string tmpNewSoldierNameKey = "text_603";
   string resContents = App.Instance.TextMgr.GetMutiText(tmpNewSoldierNameKey);
   resContents = resContents.Replace("{0}", App.Instance.TextMgr.GetMutiText(pbCur.nameId));
   NewSoldierName.text = resContents;

   // Three asset requests go out and may complete in any order; each callback calls
   // ResReadyNotify.
   App.Instance.ResMgr.GetAsset(pbCur.model + ".prefab", pbCur.model + ".prefab", new ResListener(this.OnLoadMeshPrefab, string.Empty));

   // The texture key is the first 13 characters of the texture name, and Substring throws if the
   // name is shorter.
   string updateTexName = texture.Substring(0, 13);
   App.Instance.ResMgr.GetAsset(pbCur.texture + ".png", updateTexName + "_tex", new ResListener(this.OnLoadTexture, string.Empty));

   // The animation prefab name is the model name up to its last underscore plus _ani; for example,
   // a model named knight_01 gives knight_ani.prefab. A name without an underscore makes
   // LastIndexOf return -1, and Substring then throws.
   string updateName = pbCur.model.Substring(0, pbCur.model.LastIndexOf("_"));
   App.Instance.ResMgr.GetAsset(updateName + "_ani.prefab", updateName + "_ani.prefab", new ResListener(this.OnLoadAniPrefab, string.Empty));
  }
  else
  {
   NewSoldier.SetActive(false);
  }
 }

 void InitTrainingInstituteGroup()
 {
  BarracksGroup.SetActive(false);
  TrainingInstituteGroup.SetActive(true);
  GoldmineGroup.SetActive(false);
  HouseGroup.SetActive(false);

  ShowUnLockSoldierGrade();
 }

 /// <summary>
 /// 读取此建筑从当前等级升级到下一等级时 可以生产的新兵种信息Id
 /// </summary>
 /// <returns></returns>
 int GetNewSoldier()
 {
  int result = -1;
  PBBuildingConf buildingConfig = App.Instance.configMgr.GetBuildingConf(currentBuildingInfo.buildingId);
  DataSysWarrior dataWarrior = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
  // Takes the first production entry whose buildingLevel equals the next level and ignores later
  // matches, while ShowUnLockSoldierGrade lists all of them.
  foreach (PBBuildingProductionConf productionConfig in buildingConfig.productionConf)
  {
   if (productionConfig.buildingLevel == (currentBuildingInfo.buildingLevel + 1))
   {
    result = productionConfig.productionId;
    break;
   }
  }
  return result;
 }

 void ShowUnLockSoldierGrade()
 {
  // Old items are destroyed before the entries for the next level are listed.
  UnlockUpgradeListClear();
  DataSysWarrior dataWarrior = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
  PBBuildingConf buildingConfig = App.Instance.configMgr.GetBuildingConf(currentBuildingInfo.buildingId);
  foreach (PBBuildingProductionConf productionConfig in buildingConfig.productionConf)
  {
   if (productionConfig.buildingLevel == (currentBuildingInfo.buildingLevel + 1))
   {
    UpgardeInfo upgardeInfo = new UpgardeInfo();
    upgardeInfo.id = productionConfig.productionId;
    upgardeInfo.level = productionConfig.productionLevel;
    AddUpgradeItem(upgardeInfo);
   }

  }
  // Repositions immediately, unlike the frame-delayed reposition used by the building list.
  UIGrid uigrid = Grid.GetComponent<UIGrid>();
  uigrid.repositionNow = true;
  UIScrollView uiscrollview = Grid.transform.parent.gameObject.GetComponent<UIScrollView>();
  uiscrollview.ResetPosition();
 }

 void InitHouseGroup()
 {
  BarracksGroup.SetActive(false);
  TrainingInstituteGroup.SetActive(false);
  GoldmineGroup.SetActive(false);
  HouseGroup.SetActive(true);

  if (currentBuildingInfo.buildingId == 10000004)
  {
   GoldIcon.spriteName = "icon_gold";
   GoldTitle.text = App.Instance.TextMgr.GetMutiText("text_605");
   PBBuildingConf buildingConfig = App.Instance.configMgr.GetBuildingConf(currentBuildingInfo.buildingId);
   GoldCurValue.text = "no config";
   GoldNextValue.text = "no config + 1";
  }
  else if (currentBuildingInfo.buildingId == 10000003)
  {
   GoldIcon.spriteName = "icon_population";
   GoldTitle.text = App.Instance.TextMgr.GetMutiText("text_604");
   PBBuildingConf buildingConfig = App.Instance.configMgr.GetBuildingConf(currentBuildingInfo.buildingId);
   // poplationConf is indexed by building level, so entries for both the current and the next
   // level must exist or the indexer throws.
   PopulationCurValue.text = buildingConfig.poplationConf[currentBuildingInfo.buildingLevel].popCount.ToString();
   PopulationNextValue.text = buildingConfig.poplationConf[currentBuildingInfo.buildingLevel + 1].popCount.ToString();
  }
 }

 void InitGoldmineGroup()
 {
  BarracksGroup.SetActive(false);
  TrainingInstituteGroup.SetActive(false);
  GoldmineGroup.SetActive(true);
  HouseGroup.SetActive(false);

  if (currentBuildingInfo.buildingId == 10000002)
  {
   GoldIcon.spriteName = "icon_gold";
   GoldTitle.text = App.Instance.TextMgr.GetMutiText("text_600");
   GoldTitleStore.text = App.Instance.TextMgr.GetMutiText("text_650");
   PBBuildingConf buildingConfig = App.Instance.configMgr.GetBuildingConf(currentBuildingInfo.buildingId);
   // goldenMineConf is indexed by level in the same way. Production per hour is shown followed by
   // a slash and the text_265 string, and storage is shown for both levels.
   GoldCurValue.text = buildingConfig.goldenMineConf[currentBuildingInfo.buildingLevel].productionPerHour + "/"+App.Instance.TextMgr.GetMutiText("text_265");
   GoldNextValue.text = buildingConfig.goldenMineConf[currentBuildingInfo.buildingLevel + 1].productionPerHour + "/" + App.Instance.TextMgr.GetMutiText("text_265");
   GoldCur.text = buildingConfig.goldenMineConf[currentBuildingInfo.buildingLevel].storage.ToString();
   GoldNext.text = buildingConfig.goldenMineConf[currentBuildingInfo.buildingLevel + 1].storage.ToString();
  }
 }


 void OnLoadMeshPrefab(Object obj, string _path)
 {
  // A null asset is ignored and its flag stays unset, so the model is never built from this
  // request.
  if (null == obj)
  {
   return;
  }

  m_handlerMesh = obj;

  isMeshLoadOk = true;
  Logger.Log(" *********************** OnLoadMeshPrefab *********************** ");
  ResReadyNotify();

 }

 void OnLoadAniPrefab(Object obj, string _path)
 {
  if (null == obj)
  {
   return;
  }

  m_handlerAni = obj;

  isModelLoadOk = true;
  Logger.Log(" *********************** OnLoadAniPrefab *********************** ");
  ResReadyNotify();
 }

 void OnLoadTexture(Object obj, string _path)
 {
  if (null == obj)
  {
   return;
  }

  m_handlerTexture = obj;

  isTextureLoadOk = true;
  Logger.Log(" *********************** OnLoadTexture *********************** ");
  ResReadyNotify();
 }

 void ResReadyNotify()
 {
  // An inactive panel discards the ready flags and builds nothing; the stored handler objects stay
  // until DestroyModel clears them.
  if (!this.gameObject.activeSelf)
  {
   this.isMeshLoadOk = false;
   this.isTextureLoadOk = false;
   this.isModelLoadOk = false;
   return;
  }
  SoldierRoot.transform.rotation = Quaternion.Euler(0, 180, 0);

  // Only the call that delivers the last of the three assets creates the model; earlier calls only
  // reset the root rotation.
  if (this.isMeshLoadOk && this.isTextureLoadOk && this.isModelLoadOk)
  { //下载成功 设置角色皮肤贴图
   m_model = (GameObject)(GameObject.Instantiate(m_handlerMesh));
   m_model.transform.parent = SoldierRoot.transform;
   m_model.transform.localPosition = Vector3.zero;
   m_model.transform.localRotation = Quaternion.identity;
   // Copies the idle animation from the animation prefab onto the new mesh instance.
   LittleEmpire2.GameLogic.LogicObjs.CharacterLoader.CopyAnimation(m_model, m_handlerAni, "idle");
   Texture tex = m_handlerTexture as Texture;
   SkinnedMeshRenderer smr = m_model.GetComponentInChildren<SkinnedMeshRenderer>();
   if (null != smr)
   {
    _ModelMat = smr.material;
    _ModelMat.shader = Shader.Find("Diffuse");
    _ModelMat.mainTexture = tex;
    // Render queue 4000 is Unity's Overlay queue, so the model draws after scene geometry.
    _ModelMat.renderQueue = 4000;
   }
   m_model.GetComponentInChildren<SkinnedMeshRenderer>().gameObject.layer = LayerMask.NameToLayer("GUI");
   PBWarriorConf pbWarriorConf = App.Instance.configMgr.GetWarriorConf(newSoldierProductionId, 0);
   Vector3 size = new Vector3(320f, 320f, 320f);

   // The base scale is 320 on each axis, multiplied by uiSize; for example, uiSize 0.5 gives 160.
   size *= pbWarriorConf.uiSize;
   m_model.transform.localScale = size;
   // The root is turned to face uiDirection degrees around Y, replacing the 180 set earlier.
   SoldierRoot.transform.rotation = Quaternion.Euler(0, (float)pbWarriorConf.uiDirection, 0);
   Logger.Log(" *********************** ResReadyNotify *********************** ");
  }
 }
}
