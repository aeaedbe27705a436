/*
 * Shows one entry of the building list and turns a click on it into a build request.
 * InitBuildItemInfo copies a BuildingCreateInfo into the name, description, cost, time and count
 * labels and picks the icon atlas: a gray copy for locked or unaffordable entries, the normal
 * atlas otherwise. Both atlases are static, so they are built once from the first item and shared
 * by every item after it. OnClick reads the stored info, so InitBuildItemInfo must run first; it
 * shows a toast for locked or short entries and otherwise sends a CreateBuildingMsg carrying that
 * info.
 */
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using UnityEngine;
using LittleEmpire2.Base.Util;

/// <summary>
/// 建筑列表中每个建筑的类型的展示
/// </summary>
public class BuildingItem : MonoBehaviour
{
    public GameObject nameLabel;
    public GameObject DescLabel;
    public GameObject textureUI;
    public GameObject Count;
    public GameObject LockLabel;
    public GameObject CountLabel;
    public GameObject BuildingRoot;
    public GameObject GoldIcon;

    public GameObject GoldLabel;
    public GameObject TimeLabel;
    public GameObject TimeAttr;

    /// <summary>
    /// Set by InitBuildItemInfo and read again by OnClick; it is null until the first call.
    /// </summary>
    private BuildingCreateInfo mInfo;

    private GameObject mMesh;

    /// <summary>
    /// Normal atlas, taken from the first sprite that has one; it is static, so every item shares
    /// it.
    /// </summary>
    private static UIAtlas mAtlas;
    /// <summary>
    /// Copy of the normal atlas that uses the BuildingAtlasGray material; it is made once and
    /// shared by every item.
    /// </summary>
    private static UIAtlas mGrayAtlas;

    private bool mLoadNewMesh;
    private Object mNewMesh;
    private bool mLoadNewMaterial;
    private Object mNewMaterial;
    private bool mLoadNewTexture;
    private Object mNewTexture;

    /// <summary>
    /// Fills every label and the sprite for one buildable entry; isLocked wins over the shortage
    /// flags, which win over the normal display.
    /// </summary>
    public void InitBuildItemInfo(BuildingCreateInfo info) 
    {
        if (info.type == 10000017 || 
            info.type == 10000019 || 
            info.type == 10000015 ||
            info.type == 10000018)
        {//这几个建筑是新手引导的，会发送命令建造建筑，因此这里要防止用户建造
            // Only the object's name changes for these types; the rest of the display runs as for
            // any other entry.
            gameObject.name = "NewGuideBuilding";
        }
        mInfo = info;

        //Name
        UILabel nameLable = nameLabel.GetComponent<UILabel>();
        nameLable.text = mInfo.buildingName;

        //Desc
        nameLable = DescLabel.GetComponent<UILabel>();
        nameLable.text = mInfo.buildingDesc;

        UISprite sprite = textureUI.GetComponent<UISprite>();
        // The gray atlas is made only while it is still null and the sprite has an atlas. If the
        // first item has none, the next call tries again, and later items reuse whatever the first
        // successful call produced.
        if (mGrayAtlas == null &&
            sprite != null &&
            sprite.atlas != null)
        {//当建筑类型的贴图第一次从外面赋值时，根据贴图生成灰色贴图！
            mAtlas = sprite.atlas;
            // The atlas object is cloned first, so the material swap below applies to the clone
            // and leaves the normal atlas as it was.
            GameObject go = Instantiate(mAtlas.gameObject) as GameObject;
            mGrayAtlas = go.GetComponent<UIAtlas>();
            mGrayAtlas.spriteMaterial = Resources.Load<Material>("BuildingAtlasGray");
        }

        if (info.isLocked)            //如果不能建造这个建筑物
        {
            sprite.atlas = mGrayAtlas;
            sprite.spriteName = mInfo.icon;

            LockLabel.SetActive(true);

            string desc = App.Instance.TextMgr.GetMutiText("text_192");
            // The text has a {0} slot that receives unlockLevel plus one, so a stored 4 is shown
            // as 5.
            desc = desc.Replace("{0}", (mInfo.unlockLevel + 1).ToString());
            LockLabel.GetComponent<UILabel>().text = desc;

            // A locked entry shows only the lock text: the count, cost, time and icon widgets are
            // all hidden.
            CountLabel.SetActive(false);

            GoldLabel.SetActive(false);
            TimeLabel.SetActive(false);
            GoldIcon.SetActive(false);
            TimeAttr.SetActive(false);
            Count.SetActive(false);
        }
        else if (info.notEnough || info.goldNotEnough || info.mojoNotEnough)
        {//灰色显示
            sprite.atlas = mGrayAtlas;
            sprite.spriteName = mInfo.icon;
            LockLabel.SetActive(false);

            // Gold and mojo share one label and one icon. A zero cost leaves them as they were,
            // and if both costs are nonzero, the mojo values are written second and are what stay
            // shown.
            UISprite goldIcon = GoldIcon.GetComponent<UISprite>();
            //修改贴图

            if (mInfo.goldCost != 0)
            {
                nameLable = GoldLabel.GetComponent<UILabel>();
                nameLable.text = mInfo.goldCost.ToString();

                if (info.goldNotEnough)
                {
                    // The colour (1, 64/255, 0) marks the resource the player is short of;
                    // otherwise the label is white.
                    nameLable.color = new Color(255 / 255.0f, 64 / 255.0f, 0 / 255.0f);
                }
                else
                {
                    nameLable.color = Color.white;
                }

                goldIcon.spriteName = "icon_gold";
            }

            if (mInfo.mojoCost != 0)
            {
                nameLable = GoldLabel.GetComponent<UILabel>();
                nameLable.text = mInfo.mojoCost.ToString();

                if (info.mojoNotEnough)
                {
                    nameLable.color = new Color(255 / 255.0f, 64 / 255.0f, 0 / 255.0f);
                }
                else
                {
                    nameLable.color = Color.white;
                }

                goldIcon.spriteName = "icon_mojo";
            }

            nameLable = TimeLabel.GetComponent<UILabel>();
            nameLable.text = SysUtil.SecToStr(mInfo.timeleft);
            // A zero time replaces the formatted string with "none".
            if (mInfo.timeleft == 0)
            {
                nameLable.text = "none";
            }

            nameLable = CountLabel.GetComponent<UILabel>();
            // Shows the built count over the allowed count, so 3 of 5 gives "3/5"; it takes the
            // shortage colour when notEnough is set.
            nameLable.text = mInfo.currentCount + "/" + mInfo.maxCount;
            if (info.notEnough)
            {
                nameLable.color = new Color(255 / 255.0f, 64 / 255.0f, 0 / 255.0f);
            }
            else
            {
                nameLable.color = Color.white;
            }
        }
        else
        {//正常显示
            // Fills the same fields as the gray branch, but with the normal atlas and no shortage
            // colouring.
            sprite.atlas = mAtlas;
            sprite.spriteName = mInfo.icon;
            LockLabel.SetActive(false);

            UISprite goldIcon = GoldIcon.GetComponent<UISprite>();
            //修改贴图

            if (mInfo.goldCost != 0)
            {
                nameLable = GoldLabel.GetComponent<UILabel>();
                nameLable.text = mInfo.goldCost.ToString();
                goldIcon.spriteName = "icon_gold";
            }

            if (mInfo.mojoCost != 0)
            {
                nameLable = GoldLabel.GetComponent<UILabel>();
                nameLable.text = mInfo.mojoCost.ToString();
                goldIcon.spriteName = "icon_mojo";
            }

            nameLable = TimeLabel.GetComponent<UILabel>();
            nameLable.text = SysUtil.SecToStr(mInfo.timeleft);
            if (mInfo.timeleft == 0)
            {
                nameLable.text = "none";
            }
            
            nameLable = CountLabel.GetComponent<UILabel>();
            nameLable.text = mInfo.currentCount + "/" + mInfo.maxCount;
        }
    }

    /// <summary>
    /// NGUI calls this on click. A locked entry or one with notEnough stops here with a toast.
    /// goldNotEnough and mojoNotEnough are not checked here, so those entries still send the
    /// request.
    /// </summary>
    private void OnClick()
    {
        if (mInfo.isLocked)
        {
            string desc = App.Instance.TextMgr.GetMutiText("text_192");
            desc = desc.Replace("{0}", (mInfo.unlockLevel + 1).ToString());
            UICommon.ShowToast(desc);

            return;
        }

        if (mInfo.notEnough)
        {
            string desc = App.Instance.TextMgr.GetMutiText("text_523");
            UICommon.ShowToast(desc);

            return;
        }

        // The whole BuildingCreateInfo goes with the message, so the receiver gets the same data
        // the item was shown with.
        CreateBuildingMsg msg = new CreateBuildingMsg("CreateBuildingMsg");
        msg.bci = mInfo;
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg);
    }
}
