/*
 * Drives the press feedback and the long-press behaviour of a grid item by scaling Frm each frame.
 * NGUI's OnPress and OnDrag messages set the scale state and the hold flags. Update advances a
 * small state machine: shrink to 0.9 while pressed, then grow to 1.05 and settle at 1 after
 * release. A hold of more than one second on an object named "Item(Clone)" starts a repeating
 * pulse that sends a SoldierItemMsg for each cycle while the soldier can be drafted. The pulse
 * stops when the recruitment frame is open with no empty space, or when the item is pressed again
 * or dragged.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2;

public class GridItemAnim : MonoBehaviour
{
    /// <summary>
    /// SCALEMIN has no branch in Update, so the item stays at 0.9 until OnPress or the pulse
    /// changes the state.
    /// </summary>
    private enum SCALESTATE
    {
        SCALEORIGIN = 0,
        SCALEDOWN = 1,
        SCALEMIN = 2,
        SCALEUP = 3,
        SCALEBACK = 4,
    }

    public GameObject Frm;
    private float m_curMiniScale = 1f;
    /// <summary>
    /// Scale change per second. At this rate, 1 to 0.9 takes 0.05 s, 0.9 to 1.05 takes 0.075 s and
    /// 1.05 to 1 takes 0.025 s.
    /// </summary>
    private float m_fScaleRate = 2.0f;
    private float m_miniScale = 0.9f;
    private float m_MaxScale = 1.05f;
    private float m_originScale = 1;
    private Vector3 m_vScale = new Vector3(1, 1, 1);
    /// <summary>
    /// Length of one pulse cycle in seconds; the second half of each cycle is spent in SCALEUP.
    /// </summary>
    private float m_fTriggerTimeMin = 0.25f;
    private float m_ScaleAnimTime;
    private float m_HoldBtnTimeCount;
    private bool m_HoldBtn;
    private bool m_IsPressMinScale;
    private bool m_IsPressMaxScale;
    private bool m_IsSoldierSoldPreview;
    private SCALESTATE m_ScaleState;

    void Start()
    {
        m_ScaleState = SCALESTATE.SCALEORIGIN;
    }

    void Update()
    {
        if (m_HoldBtn)
        {
            // The hold counter resets to 0 each time it passes one second, so preview mode is
            // entered again every second while the button stays held.
            m_HoldBtnTimeCount += App.Instance.Clock.ElapsedTimeFloat;
            if (m_HoldBtnTimeCount > 1 && Frm.name == "Item(Clone)")//长按1秒出售预览
            {
                m_IsSoldierSoldPreview = true;
                m_HoldBtnTimeCount = 0;
            }
        }

        // Preview is switched off while the SoldierRecruitment frame is active and reports no
        // empty space.
        if (App.Instance.GUIFrameMgr.IsActive(GUIFrameID.SoldierRecruitment) &&
            LittleEmpire2.GameLogic.UI.SoldierRecruitmentFrame.Instance.GetEmptySpace() <= 0)
        {
            m_IsSoldierSoldPreview = false;
        }

        if (m_IsSoldierSoldPreview)
        {
            m_ScaleAnimTime += App.Instance.Clock.ElapsedTimeFloat;
            // Between 0.125 s and 0.25 s of each cycle the item is sent into SCALEUP.
            if (m_ScaleAnimTime > m_fTriggerTimeMin/2 && m_ScaleAnimTime < m_fTriggerTimeMin)
            {
                m_ScaleState = SCALESTATE.SCALEUP;
            }
            // After 0.25 s the item shrinks again, the cycle timer restarts and one message is
            // sent, so a held item keeps sending messages while it can be drafted.
            if (m_ScaleAnimTime > m_fTriggerTimeMin)
            {
                m_ScaleState = SCALESTATE.SCALEDOWN;
                m_ScaleAnimTime = 0;
                if (Frm.GetComponent<SoldierItem>().Info.mCanDrafted)
                {
                    SoldierItemMsg soldierItemMsg = new SoldierItemMsg("SoldierItemMsg");
                    soldierItemMsg.Soldier = Frm.GetComponent<SoldierItem>().Info;
                    App.Instance.GUIFrameMgr.MsgMgr.SendMsg(soldierItemMsg);
                }
            }
        }


        if (m_ScaleState == SCALESTATE.SCALEDOWN)
        {
            // A scale already below 0.9 is left unchanged; otherwise it drops at the set rate, is
            // clamped at 0.9 and moves to SCALEMIN.
            if (m_curMiniScale >= m_miniScale)
            {
                m_curMiniScale -= m_fScaleRate * App.Instance.Clock.ElapsedTimeFloat;
                if (m_curMiniScale <= m_miniScale)
                {
                    m_curMiniScale = m_miniScale;
                    m_ScaleState = SCALESTATE.SCALEMIN;
                }
                Frm.transform.localScale = m_vScale * m_curMiniScale;
            }
        }
        else if (m_ScaleState == SCALESTATE.SCALEUP)
        {
            if (m_curMiniScale <= m_MaxScale)
            {
                // Scale grows until it reaches 1.05, then switches to SCALEBACK.
                m_curMiniScale += m_fScaleRate * App.Instance.Clock.ElapsedTimeFloat;
                if (m_curMiniScale >= m_MaxScale)
                {
                    m_curMiniScale = m_MaxScale;
                    m_ScaleState = SCALESTATE.SCALEBACK;
                }
            }
            Frm.transform.localScale = m_vScale * m_curMiniScale;
        }
        else if (m_ScaleState == SCALESTATE.SCALEBACK)
        {
            if (m_curMiniScale >= m_originScale)
            {
                // Scale shrinks back to 1 and then stops in SCALEORIGIN.
                m_curMiniScale -= m_fScaleRate * App.Instance.Clock.ElapsedTimeFloat;
                if (m_curMiniScale <= m_originScale)
                {
                    m_curMiniScale = m_originScale;
                    m_ScaleState = SCALESTATE.SCALEORIGIN;
                }
            }
            Frm.transform.localScale = m_vScale * m_curMiniScale;
        }


        if (m_ScaleState != SCALESTATE.SCALEORIGIN)
        {
            Logger.Log("**********************************" + m_ScaleState + m_curMiniScale);
        }
    }

    void OnPress(bool pressed)
    {
        // A press on an item whose SoldierItem cannot be drafted is ignored entirely. An item
        // without a SoldierItem always reacts.
        if (gameObject.GetComponent<SoldierItem>() != null && !gameObject.GetComponent<SoldierItem>().Info.mCanDrafted)
        { return; }
        if (pressed)
        {
            // Pressing shrinks the item; releasing starts the grow-then-settle bounce.
            m_ScaleState = SCALESTATE.SCALEDOWN;
        }
        else
        {
            m_ScaleState = SCALESTATE.SCALEUP;
        }
        // Every press or release restarts the hold timing and leaves preview mode.
        m_HoldBtn = pressed;
        m_IsSoldierSoldPreview = false;
        m_HoldBtnTimeCount = 0;
    }

    /// <summary>
    /// Dragging leaves preview mode and restarts the hold count, but m_HoldBtn stays set, so a held
    /// drag can still reach one second again.
    /// </summary>
    void OnDrag(Vector2 delta)
    {
        m_IsSoldierSoldPreview = false;
        m_HoldBtnTimeCount = 0;
    }
}
