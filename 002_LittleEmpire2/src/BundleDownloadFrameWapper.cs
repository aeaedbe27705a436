/*
 * Shows bundle download progress. SetTotal stores the expected count, SetNowNum writes "now /
 * total" and fills the progress sprite with the ratio, and BundleDownloadFinish fills the sprite
 * completely. DownloadOver hands control back to the current game state.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic.GameState;
using UnityEngine;

public class BundleDownloadFrameWapper : MonoBehaviour
{
 /// <summary>
 /// 进度条
 /// </summary>
 public GameObject Progress;
 /// <summary>
 /// 资源总数
 /// </summary>
 public GameObject Total;
 /// <summary>
 /// 已下载数
 /// </summary>
 public GameObject Now;

 public UILabel totalInfo;

 public UILabel Desc;

 UISprite sprite;

 private int total = 0; // 总数
 private int nowNum = 0; // 下载数

 // Use this for initialization
 void Start()
 {
  // The fill sprite is fetched in Start, so UpdateProgress depends on Start having run.
  sprite = Progress.GetComponent<UISprite>();
 }

 // Update is called once per frame
 void Update()
 {

 }

 void UpdateProgress(float bfb)
 {
  if (!Progress.activeSelf)
  {
   Progress.SetActive(true);
  }
  sprite.fillAmount = bfb;
 }

 void SetTotal(int total)
 {
  this.total = total;
  Total.GetComponent<UILabel>().text = this.total.ToString();
 }

 public void SetNowNum(int num)
 {
  Desc.text = App.Instance.TextMgr.GetMutiText("Res_checking");
  nowNum = num;
  Total.GetComponent<UILabel>().text = nowNum.ToString()+" / "+this.total.ToString();
  // Example: 30 of 120 gives fillAmount 0.25. When total is 0, the float division yields NaN or
  // infinity rather than throwing.
  UpdateProgress((float)nowNum / (float)this.total);
 }




 public void SetTotalInfo(string count)
 {
  totalInfo.text = count;
 }

 public void BundleDownloadFinish()
 {
  sprite.fillAmount = 1.0f;
  Now.GetComponent<UILabel>().text = this.total.ToString();
 }

 void DownloadOver()
 {
  (App.Instance.GameStateMgr.CurrentState as BundleDownLoadState).BundleLoadOver();
 }
}
