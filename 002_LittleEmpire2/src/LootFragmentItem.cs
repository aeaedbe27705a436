/*
 * Displays one artifact fragment as a clickable cell, drawing its icon, quality and count through
 * LotteryItem. RefreshFragment fills the cell either from a fragment the user holds or from a bare
 * gid, and RefreshFragmentData reloads the held fragment for the stored gid. MoveToCenter shows
 * the count one lower while a copy of the cell flies along a curved path to the parent's origin.
 * The real cell cannot be clicked until that tween ends. A click opens the fragment info frame,
 * or, when the user's power is 1 or less, a dialog to use or buy the power item.
 */
using System;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.HttpMsgSender;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;
using System.Linq;
using LittleEmpire2.GameLogic;
using LittleEmpire2.UnityEx;
using com.zenmera.highlordserver.proto;

public class LootFragmentItem : LotteryItem
{
    public int fragmentCount = 0;
    public int m_index; // slot of this fragment on the combine ring, set by ArtifactCombiner
    public BoxCollider mySelfCollider;

    public UISprite canCombineFlag;
    private float _moveTime = 0;
    private PBViewArtifactFragment _fragment = null;
    private int myGid = 0;
    /// <summary>
    /// Control points for iTween.PointOnPath: the start, a halfway point pushed sideways, a point
    /// beside the origin, and the origin itself.
    /// </summary>
    private Vector3[] _orginalPos = new Vector3[4];
    /// <summary>
    /// Created on the first MoveToCenter and reused afterwards; it is visible only while a move
    /// runs.
    /// </summary>
    private GameObject myClone = null;
    const float CLONE_OFFSET = 60f;
    const int POWER_ITEM_GID = 50000004;
    const int INVALID_ITEM_LEVEL = 0;
    const string FRAGMENT_GUIDE_STEP = "middle/PanelCombine/CombineGrid/ArtifactCombineItem(Clone)/NewguideFragmentPiece2";
	public LootFragmentItem()
	{
	}
	void Awake () 
    {
        // With this set, LotteryItem shows a count of 1 as a digit instead of leaving it blank.
        _isNumAlways = true;
	}
	void Start () 
    {
		
	}
	
	void Update () 
    {
	
	}
    /// <summary>
    /// Requires a held fragment from RefreshFragment(PBViewArtifactFragment), because _fragment is
    /// read directly. Only the display is lowered; _fragment.count itself is unchanged. For a count
    /// of 3 the cell shows 2, the combine flag is hidden and the method returns true. For a count
    /// of 1 the cell shows nothing (0 is blank), the flag is shown and the method returns false.
    /// </summary>
    public bool MoveToCenter(float time)
    {
        RefreshItemByGid(_fragment.gid,0,_fragment.count-1);
        if(_fragment.count-1 <= 0)
        {
            canCombineFlag.gameObject.SetActive(true);
        }
        else
        {
            canCombineFlag.gameObject.SetActive(false);
        }
        _moveTime = time;
        _orginalPos[0] = transform.localPosition;
        _orginalPos[3] = Vector3.zero;
        // The cross product with forward is perpendicular to the position in the XY plane. For
        // (100,0,0) it is (0,100,0), normalized to (0,1,0), which gives path points (50,60,0) and
        // (0,30,0). At the origin the vector is zero and the path is straight.
        Vector3 direction = Vector3.Cross(Vector3.forward,transform.localPosition);
        direction.Normalize();
        _orginalPos[1] = transform.localPosition * 0.5f + direction * CLONE_OFFSET;
        _orginalPos[2] = direction * CLONE_OFFSET*0.5f;
        // The copy has its count text cleared and its collider turned off, so it shows no number
        // and catches no clicks while flying.
        if (null == myClone)
        {
            myClone = Instantiate(gameObject) as GameObject;
            myClone.transform.parent = transform.parent;
            myClone.transform.localScale = Vector3.one;
            myClone.GetComponent<LootFragmentItem>().NumText.text = string.Empty;
            myClone.GetComponent<BoxCollider>().enabled = false;
        }
        myClone.transform.localPosition = transform.localPosition;
        myClone.SetActive(true);
        mySelfCollider.enabled = false;
        // iTween drives a value from 0 to 1 over the given time and calls MoveUpdate and
        // OnMoveFinished by name on this object, so those method names must not change.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", time, "onupdate", "MoveUpdate", "oncomplete", "OnMoveFinished"));
        return _fragment.count-1 > 0;
    }

    /// <summary>
    /// Uses the gid stored by an earlier RefreshFragment. It returns true only when the user still
    /// holds this fragment; otherwise the cell falls back to the gid-only display.
    /// </summary>
    public bool RefreshFragmentData()
    {
        _isNumAlways = true;

        DataSysUser userSys = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
        _fragment = userSys.GetArtifactFragment(myGid);
        if (null == _fragment)
        {
            RefreshFragment(myGid);
        }
        else
        {
            RefreshFragment(_fragment);
        }
        return null != _fragment;
    }

    void MoveUpdate(float value)
    {
        myClone.transform.localPosition = iTween.PointOnPath(_orginalPos, value);
    }
    void OnMoveFinished()
    {
        mySelfCollider.enabled = true;
        myClone.SetActive(false);
    }
    public void RefreshFragment(PBViewArtifactFragment data)
    {
        this._fragment = data;
        myGid = data.gid;
        RefreshItemByGid(data.gid, 0, data.count);
        canCombineFlag.gameObject.SetActive(false);
    }
    /// <summary>
    /// Shows the fragment by gid with no count and the combine flag on. _fragment is cleared here,
    /// so a held-fragment refresh must come before any MoveToCenter call.
    /// </summary>
    public void RefreshFragment(int gid)
    {
        myGid = gid;
        RefreshItemByGid(myGid);
        canCombineFlag.gameObject.SetActive(true);
        _fragment = null;
    }
    void OnClick()
    {
        if (App.Instance.NewbieGuideMgr.currentNewbieGuide == null || (App.Instance.NewbieGuideMgr.currentNewbieGuide != null && App.Instance.NewbieGuideMgr.currentNewbieGuide.mArrowDesc.ObjPath == FRAGMENT_GUIDE_STEP))
        {
            ShowArtifactFragmentInfo();
        }
    }

    void ShowArtifactFragmentInfo()
    {
        DataSysUser userSys = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
        // Power of 1 or less blocks the info frame; the dialog instead offers the power item, with
        // BuyStamina and UserItem wired as its button actions.
        if (userSys.user.power <= 1)
        {
            //体力不足
            PBItemConf config = App.Instance.configMgr.GetItemConf(POWER_ITEM_GID);
            PBStoreConf storeConfig = App.Instance.configMgr.GetStoreItemConf(POWER_ITEM_GID, INVALID_ITEM_LEVEL);
            string tips = App.Instance.TextMgr.GetMutiText("text_516");
            tips = tips.Replace("{0}", config.power.ToString());
            DataSysItem itemSys = (DataSysItem)App.Instance.DataSysMgr.GetDataSys(DataSysID.Item);
            DataSysUser user = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
            DataSysShop shop = (DataSysShop)App.Instance.DataSysMgr.GetDataSys(DataSysID.Shop);
			int currentItemPrice = shop.CalSingleShopItemMojo(POWER_ITEM_GID);
            string useItemTxt = App.Instance.TextMgr.GetMutiText("text_452");
            string buyTxt = App.Instance.TextMgr.GetMutiText("text_453");
            UICommon.ShowCommonDlg(tips, false, "icon_mojo", config.icon, currentItemPrice.ToString(), itemSys.GetItemCount(POWER_ITEM_GID).ToString(), useItemTxt, buyTxt, string.Empty, null, this.BuyStamina, UserItem);
        }
        else
        {
            // Without a held fragment the frame receives the gid through FragmentNum; with one it
            // receives the fragment and a FragmentNum of 0.
            if (_fragment == null)
            {
                ArtifactFragmentInfoFrame.Instance.Fragment = null;
                ArtifactFragmentInfoFrame.Instance.FragmentNum = myGid;
            }
            else
            {
                ArtifactFragmentInfoFrame.Instance.Fragment = _fragment;
                ArtifactFragmentInfoFrame.Instance.FragmentNum = 0;
            }
            App.Instance.GUIFrameMgr.Active(GUIFrameID.ArtifactFragmentInfo);
            if (App.Instance.NewbieGuideMgr.currentNewbieGuide != null && App.Instance.NewbieGuideMgr.currentNewbieGuide.mArrowDesc.ObjPath == FRAGMENT_GUIDE_STEP)
            {
                App.Instance.NewbieGuideMgr.NextStep();
            }
        }
    }

    /// <summary>
    /// Checks mojo first, then today's remaining buy limit, and only then sends a purchase request
    /// for one power item.
    /// </summary>
    public void BuyStamina()
    {
        DataSysUser user = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
		PBStoreConf itemCfg = App.Instance.configMgr.GetStoreItemConf(POWER_ITEM_GID, INVALID_ITEM_LEVEL);
        DataSysShop shop = (DataSysShop)App.Instance.DataSysMgr.GetDataSys(DataSysID.Shop);
        int currentItemPrice = shop.CalSingleShopItemMojo(POWER_ITEM_GID);
        if( !ShopFrame.Instance.HasEnoughMojo(currentItemPrice))
        {
            ShopFrame.Instance.DealInsufficientMojo();
            return;
        }

        int bugLimit = ShopFrame.Instance.GetMaxBuyNumber(POWER_ITEM_GID);
        if (bugLimit <= 0)
        {
            UICommon.ShowToast("can not buy more today!!!");
            return;
        }
        HttpItemSender.SendBuyItemRequset(POWER_ITEM_GID, INVALID_ITEM_LEVEL, 1);
    }
    /// <summary>
    /// Needs at least one power item in the user's data; it sends a use request for one item and
    /// closes the shop frame.
    /// </summary>
    public void UserItem()
    {
        DataSysUser user = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
        PBViewItem item = user.GetItem(POWER_ITEM_GID);
        if (null == item || item.count <= 0)
        {
            //没有物品
            UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_655"));
            return;
        }
        HttpItemSender.SendPBItemUseMessage(item.id, 1);
		App.Instance.GUIFrameMgr.DeActive(GUIFrameID.Shop,false);
    }
}
