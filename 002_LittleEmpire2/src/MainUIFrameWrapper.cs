using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using UnityEngine;

/// <summary>
/// Resource bar of the main screen: the player's name, level, gold and mojo from the user data.
/// While a popup needs the bar (SetResBarTop) it moves under the asset bar's camera, which then
/// draws above the popups; SetResBarNormal brings it back.
/// </summary>
public class MainUIFrameWrapper : MonoBehaviour
{
 public GameObject ResBar;
 public UILabel NameLabel;
 public UILabel LevelLabel;
 public UILabel GoldLabel;
 public UILabel MojoLabel;
 private Transform resBarParent;

 void UpdateMainUIValue()
 {
  DataSysUser dsUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
  NameLabel.text = dsUser.user.userInfo.name;
  LevelLabel.text = (dsUser.user.level + 1).ToString();
  MojoLabel.text = dsUser.user.mojo.ToString();
  UpdateGoldValue();
 }

 void UpdateGoldValue()
 {
  DataSysUser dsUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
  GoldLabel.text = dsUser.user.gold.ToString();
 }

 void SetResBarTop()
 {
  GameObject assetBarCamera = GameObject.Find("MainAssetBar(Clone)/Camera");
  if (assetBarCamera != null && resBarParent == null)
  {
   resBarParent = ResBar.transform.parent;
   ResBar.transform.parent = assetBarCamera.transform;
  }
 }

 void SetResBarNormal()
 {
  if (resBarParent != null)
  {
   ResBar.transform.parent = resBarParent;
   resBarParent = null;
  }
 }
}
