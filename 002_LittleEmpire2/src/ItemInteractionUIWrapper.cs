/*
 * Fills an item detail panel for one global id: UIUtils.SetIconFrame draws the frame, icon, name
 * and description from a reward view built from that id at level 0. The count label is then set
 * from the id's type.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI.Utils;
using com.zenmera.highlordserver.proto.rpc;

public class ItemInteractionUIWrapper : MonoBehaviour
{
    public UILabel LabelName;
    public UILabel LabelDescription;
    public UILabel LabelNum;
    public UISprite SpriteIcon;
    public UISprite SpriteIconFrame;
    public UISprite SpriteIconFrameBg;
    public GameObject UIButtonClose;

    public void InitUI(int gid)
    {
        DataSysItem dsItem = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;

        UIUtils.SetIconFrame(new com.zenmera.highlordserver.proto.view.PBViewReward()
        {
            type = gid,
            level = 0
        }, SpriteIconFrame, SpriteIconFrameBg, SpriteIcon, LabelName, null, LabelDescription, null, null);

        // Only ids that are items show a count, the bag total put into the format text; artifact
        // fragments and every other type leave the label empty.
        if (((GlobalType)gid).IsItem())
        {
            LabelNum.text = string.Format(App.Instance.TextMgr.GetMutiText("text_191"), dsItem.GetItemCount(gid));
        }
        else if (((GlobalType)gid).IsArtifactFragment())
        {
            LabelNum.text = string.Empty;
        }
        else
        {
            LabelNum.text = string.Empty;
        }
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
