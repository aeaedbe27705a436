using UnityEngine;
/// <summary>
/// Holds the building action buttons. HideAllBtn is meant to run first, then the Show methods turn
/// on just the buttons that apply.
/// </summary>
public class BuildingMenuSelectFrameWrapper : MonoBehaviour
{

 /// <summary>
 /// 建筑改造按钮
 /// </summary>
 public GameObject TransformBtn;

 /// <summary>
 /// 建筑升级
 /// </summary>
 public GameObject UpgradeBtn;

 /// <summary>
 /// 建筑出售
 /// </summary>
 public GameObject SellBtn;

 /// <summary>
 /// 建筑其他(包含属性和转移)
 /// </summary>
 public GameObject OtherBtn;

 /// <summary>
 /// 建筑内生产
 /// </summary>
 public GameObject ProduceBtn;

 /// <summary>
 /// 升级立即完成
 /// </summary>
 public GameObject SpeedUpUpgradeBtn;

 /// <summary>
 /// 生产立即完成
 /// </summary>
 public GameObject SpeedUpProduceBtn;

 // Use this for initialization
 void Start()
 {

 }

 // Update is called once per frame
 void Update()
 {

 }

 /// <summary>
 /// Resets all seven buttons to hidden so no button from an earlier selection stays visible.
 /// </summary>
 void HideAllBtn()
 {
  TransformBtn.SetActive(false);
  UpgradeBtn.SetActive(false);
  SellBtn.SetActive(false);
  OtherBtn.SetActive(false);

  ProduceBtn.SetActive(false);
  SpeedUpUpgradeBtn.SetActive(false);
  SpeedUpProduceBtn.SetActive(false);
 }

 void ShowTransformBtn()
 {
  TransformBtn.SetActive(true);
 }

 void ShowUpgradeBtn()
 {
  UpgradeBtn.SetActive(true);
 }

 void ShowSellBtn()
 {
  SellBtn.SetActive(true);
 }
 void ShowOtherBtn()
 {
  OtherBtn.SetActive(true);
 }


 void ShowProduceBtn()
 {
  ProduceBtn.SetActive(true);
 }
 void ShowSpeedUpUpgradeBtn()
 {
  SpeedUpUpgradeBtn.SetActive(true);
 }
 void ShowSpeedUpProduceBtn()
 {
  SpeedUpProduceBtn.SetActive(true);
 }
}
