/*
 * Fills a bag entry from the item config after the base refresh: it shows the item's localized
 * description and shows the use button only when the config allows use. ClickButton sends a
 * UseItem message carrying the entry upward, and ShowDesc opens tips for the item at level 0.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;

using UnityEngine;

using com.zenmera.highlordserver.proto.config;

using LittleEmpire2.GameLogic.UI.Utils;

public class BagItem : GameItem {
    public UILabel m_descLabel;
    public GameObject m_buttonObj;

    public BagItem()
    {

    }

    public override void RefreshItem(UIGameItem entry)
    {
        base.RefreshItem(entry);
        PBItemConf conf = App.Instance.configMgr.GetItemConf(entry.Item.gid);
        m_descLabel.text = App.Instance.TextMgr.GetMutiText(conf.descId);
        m_buttonObj.SetActive(conf.canUse);
    }

    public void ClickButton()
    {
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(new GUISendUpwardsMsg(gameObject, "UseItem", gameItem, SendMessageOptions.RequireReceiver));
    }

    public void ShowDesc()
    {
        UIUtils.OnIconClickShowTips(gameItem.Item.gid, 0);
    }
}
