/*
 * Shows one equipment fragment with its icon, quality stars and a progress bar toward the count
 * needed to build the equipment. InitItem does all the setup: it looks up the fragment config and
 * then the equip config it points to, keeps the view data in PbEquipFragment, fills the icon
 * widgets through UIUtils, lays out stars and sets the bar. It then wires three click handlers
 * that read PbEquipFragment, so InitItem must run before any click. The bar and plus buttons send
 * the fragment upward as "FragmentBarClick" and "DropListClick"; the icon shows tips.
 */
using System;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.UI;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;

public class EquipFragmentItem : MonoBehaviour
{   
    public UISprite SpriteIcon;
    public UISprite SpriteIconFrame;
    public UISprite SpriteIconFrameBg;
    public UISprite SpriteBar;
    public UILabel LabelNumber;
    public UILabel LabelDescription;
    public UILabel LabelName;
    public UILabel level;
    public GameObject Star;
    public GameObject StarParent;
    public GameObject GOClickBar;
    public GameObject GOClickPlus;
    /// <summary>
    /// Set by InitItem and used as the payload or id in every click handler.
    /// </summary>
    public PBViewEquipFragment PbEquipFragment;

    /// <summary>
    /// Horizontal scale for star spacing, kept separately from GameItem.scale because this class
    /// derives from MonoBehaviour.
    /// </summary>
    public static float scale = 0.8f;
    public void InitItem(PBViewEquipFragment viewEquipFragment)
    {
        PBEquipFragmentConf pbef = App.Instance.configMgr.GetEquipFragmentConf(viewEquipFragment.gid);
        // The star quality comes from the equipment the fragment builds, not from the fragment
        // config.
        PBEquipConf pbe = App.Instance.configMgr.GetEquipConf(pbef.equipGid);
        PbEquipFragment = viewEquipFragment;
        // The fragment gid goes into the reward's type field so UIUtils can resolve icon, frame,
        // name and description for it.
        UIUtils.SetIconFrame(new PBViewReward() { type = viewEquipFragment.gid }, SpriteIconFrame, SpriteIconFrameBg, SpriteIcon, LabelName, null, LabelDescription, null, null);
        RefreshStar(pbe.quality);
        SetCountBar(viewEquipFragment,pbef);

        
        // Assigning onClick replaces any earlier handler, so calling InitItem again does not stack
        // callbacks.
        UIEventListener.Get(GOClickBar).onClick = OnFragmentBarClick;
        UIEventListener.Get(GOClickPlus).onClick = OnPlusClick;
        UIEventListener.Get(SpriteIcon.gameObject).onClick = OnFragmentIconClick;
    }

    void OnFragmentIconClick(GameObject obj)
    {
        // The second argument is passed as 0 alongside the fragment gid.
        UIUtils.OnIconClickShowTips(PbEquipFragment.gid, 0 );
    }

    void OnPlusClick(GameObject obj)
    {
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(new GUISendUpwardsMsg(obj, "DropListClick", PbEquipFragment, SendMessageOptions.RequireReceiver));
    }
    void OnFragmentBarClick(GameObject obj)
    {
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(new GUISendUpwardsMsg(obj, "FragmentBarClick", PbEquipFragment, SendMessageOptions.RequireReceiver));
    }

    /// <summary>
    /// 进度条
    /// </summary>
    void SetCountBar(PBViewEquipFragment viewEquipFragment, PBEquipFragmentConf frameConf)
    {
        int numberToBar = viewEquipFragment.count;
        int maxNumberToBar = frameConf.synthesisCount;
        UITweener[] tween = SpriteBar.gameObject.GetComponents<UITweener>();
        if (tween != null)
        {
            foreach (UITweener t in tween)
            {
                // Tweens play only when the count is strictly above synthesisCount, while the
                // label below already switches at equal counts, so exactly enough fragments shows
                // the text with no animation.
                t.enabled = numberToBar > maxNumberToBar;
                if (t.enabled)
                {
                    // Reset before playing so each InitItem restarts the animation from its start.
                    t.ResetToBeginning();
                    t.PlayForward();
                }
            }
        }
        // At or above the required count the fraction is replaced by a localized text; below it
        // the label reads count/required, e.g. "3/10".
        if (numberToBar >= maxNumberToBar)
        {
            LabelNumber.text = App.Instance.TextMgr.GetMutiText("text_76");
        }
        else
        {
            LabelNumber.text = numberToBar.ToString() + "/" + maxNumberToBar.ToString();
   
        }
        // Bar width is the owned fraction of 157: 3 of 10 gives 0.3*157 = 47.1, rounded to 47;
        // counts above the requirement are capped at 157.
        int pos = (int)Mathf.RoundToInt( ((float)numberToBar / (float)maxNumberToBar )* 157);
        if (pos > 157)
        {
            pos = 157;
        }
        SpriteBar.width = pos;
    }

    /// <summary>
    /// Same layout as the equip items: quality n gives n+1 stars 20 apart, qualities 4 and 5 give
    /// five, other values none.
    /// </summary>
    private void RefreshStar(int quality)
    {
        Radical.DestroyChildren(StarParent.transform);

        switch (quality)
        {
            case 1:
                AddStar(new Vector3(-10f, 0, 0));
                AddStar(new Vector3(10f, 0, 0));
                break;
            case 2:
                AddStar(new Vector3(-20f, 0, 0));
                AddStar(new Vector3(0f, 0, 0));
                AddStar(new Vector3(20f, 0, 0));
                break;
            case 3:
                AddStar(new Vector3(-30f, 0, 0));
                AddStar(new Vector3(-10f, 0, 0));
                AddStar(new Vector3(10f, 0, 0));
                AddStar(new Vector3(30f, 0, 0));
                break;
            case 4:
            case 5:
                AddStar(new Vector3(-40f, 0, 0));
                AddStar(new Vector3(-20f, 0, 0));
                AddStar(new Vector3(0f, 0, 0));
                AddStar(new Vector3(20f, 0, 0));
                AddStar(new Vector3(40f, 0, 0));
                break;
        }
    }

    private void AddStar(Vector3 pos)
    {
        GameObject star = UnityEngine.Object.Instantiate(Star) as GameObject;

        star.SetActive(true);
        star.transform.parent = StarParent.transform;
        star.transform.localScale = Vector3.one;

        // Only x is multiplied by this class's scale; y and z stay as given.
        star.transform.localPosition = new Vector3(pos.x * scale, pos.y, pos.z);
    }

   
}
