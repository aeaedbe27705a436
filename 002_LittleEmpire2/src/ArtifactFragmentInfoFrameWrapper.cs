/*
 * Fills a fragment info dialog from the state of ArtifactFragmentInfoFrame.Instance. With a
 * Fragment object, it shows the owned count and hides the confirm button. Otherwise it shows only
 * name, description and icon, with a confirm button. Confirming forwards the gid to the loot list.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.ClientConf;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;

public class ArtifactFragmentInfoFrameWrapper : MonoBehaviour
{
    public UILabel Name;
    public UILabel Desc;
    public UILabel Num;
    public GameObject ConfirmButton;
    public GameObject NumDescObject;
    public GameObject IconItem;
    private int itemGId;
   
    // Use this for initialization
    void Start ()
    {

    }
	
    // Update is called once per frame
    void Update ()
    {

    }

    /// <summary>
    /// itemGId comes from the last RefreshUI. It is forwarded only when no Fragment object is set.
    /// The frame closes in both cases.
    /// </summary>
    void CommonDialogSure()
    {
        if (ArtifactFragmentInfoFrame.Instance.Fragment == null)
        {
            LootListFrame.instance.HandleFragmentClick(itemGId);
        }
        App.Instance.GUIFrameMgr.DeActive(GUIFrameID.ArtifactFragmentInfo);
    }

    void CloseUI()
    {
        App.Instance.GUIFrameMgr.DeActive(GUIFrameID.ArtifactFragmentInfo);
    }

    public void RefreshUI()
    {
        if (ArtifactFragmentInfoFrame.Instance.Fragment != null)
        {
            this.itemGId = ArtifactFragmentInfoFrame.Instance.Fragment.gid;
            Num.text = ArtifactFragmentInfoFrame.Instance.Fragment.count.ToString();
            this.ConfirmButton.SetActive(false);
            this.NumDescObject.SetActive(true);
        }
        else
        {
            // Without a Fragment object, FragmentNum is used as the gid for the icon and config
            // lookups.
            this.itemGId = ArtifactFragmentInfoFrame.Instance.FragmentNum;
            Num.text = string.Empty;
            this.ConfirmButton.SetActive(true);
            this.NumDescObject.SetActive(false);
        }
        IconItem.GetComponent<LotteryItem>().RefreshItemByGid(this.itemGId);
        var fragmentConf = App.Instance.configMgr.GetArtifactFragmentConf(itemGId);
        Name.text = App.Instance.TextMgr.GetMutiText(fragmentConf.nameId);
        Desc.text = App.Instance.TextMgr.GetMutiText(fragmentConf.desc);
    }
}
