/*
 * Draws one floating HP bar that faces the camera, follows its owner and hides itself 2 s after
 * the last change. ChangeHpValueTo sets the foreground width from an HP fraction. Update then
 * moves a second, trailing bar toward that width a little each frame and keeps the bar in place
 * through UpdatePosition. SetOwner and SetCameraTrans must be called before a bar is shown,
 * because UpdatePosition reads both.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;

public class HPProgressHelper : MonoBehaviour
{
    private const int HpBarDepth = 8;
    //血条的最大容量计为BarMaxHp
    private const int BarMaxHp = 60;
    /// <summary>
    /// Seconds since the last ChangeHpValueTo after which the bar deactivates itself.
    /// </summary>
    private const float m_TickDelay = 2.0f;

    public UISprite AniProgress;
    public UISprite BackGroundBar;
    public UISprite Progress;

    private bool m_Active = false;
    private Transform m_cameraTrans;
    private bool m_IsPlayerProgressBar = false;
    private Vector3 m_Offset;
    private Transform m_HpBarOwner;
    private float m_ShowTime = 0;
    private float m_curAniHpValue;
    /// <summary>
    /// Full width in pixels that HP fractions are multiplied by.
    /// </summary>
    private int m_cacheBarMaxHpValue;
    private int m_preHpValue;
    private int m_curHpValue;

    public HPProgressHelper()
    {

    }

    void Awake()
    {
        // Awake runs before Start resets the widths to 60, so this caches the width the
        // BackGroundBar sprite had before Start ran.
        m_cacheBarMaxHpValue = BackGroundBar.width;
    }

    void Start()
    {
        BackGroundBar.depth = HpBarDepth;
        Progress.depth = HpBarDepth;
        AniProgress.depth = HpBarDepth;

        BackGroundBar.width = BarMaxHp;
        Progress.width = BarMaxHp;
        AniProgress.width = BarMaxHp;
    }

    void Update()
    {
        if (m_Active)
        {
            if (Progress.width != m_curHpValue)
            {
                Progress.width = m_curHpValue;
            }
            // ChangeHpValueTo resets this timer, so each new hit keeps the bar visible for another
            // 2 s.
            m_ShowTime += UnityEngine.Time.deltaTime;
            if (m_ShowTime > m_TickDelay)
            {
                gameObject.SetActive(false);
                m_ShowTime = 0;
                m_Active = false;
            }

            if (m_IsPlayerProgressBar)
            {
                // When the bar has grown, the trailing width rises 1 px per frame up to the
                // current width. When it has shrunk, the trailing width falls 0.5 px per frame, so
                // a drop from 60 to 30 px takes 60 frames.
                m_curAniHpValue++;
                if (m_curAniHpValue > m_curHpValue)
                {
                    m_curAniHpValue = m_curHpValue;
                }

            }
            else
            {
                m_curAniHpValue -= 0.5f;
                if (m_curAniHpValue < m_curHpValue)
                {
                    m_curAniHpValue = m_curHpValue;
                }
            }
            // The trailing bar is hidden at 2 px or less, as the foreground is in ChangeHpValueTo.
            AniProgress.gameObject.SetActive(m_curAniHpValue>2);
            AniProgress.width = (int)m_curAniHpValue;
           
            UpdatePosition();
        }
    }

    public void SetCameraTrans(Transform t)
    {
        m_cameraTrans = t;
    }

    public void SetOwner(Transform owner, Vector3 offset, bool isPlayer)
    {
        m_HpBarOwner = owner;
        m_Offset = offset;
        if (isPlayer)
        {//判断是否是玩家
            // A Left pivot keeps the left edge fixed, so a player's bar shrinks toward the left;
            // other bars are anchored on the right.
            Progress.pivot = UIWidget.Pivot.Left;
            AniProgress.pivot = UIWidget.Pivot.Left;
            Progress.spriteName = "bar_xuetiao03";//玩家血条贴图
        }
        else
        {
            Progress.pivot = UIWidget.Pivot.Right;
            AniProgress.pivot = UIWidget.Pivot.Right;
            Progress.spriteName = "bar_xuetiao02";
        }
    }

    public void UpdatePosition()
    {
        if (null == m_HpBarOwner)
        {
            return;
        }
        // The bar copies the camera's facing direction and sits at the owner's position plus the
        // offset.
        transform.forward = m_cameraTrans.forward;
        transform.position = m_HpBarOwner.position + m_Offset;
    }

    public void ChangeHpValueTo(float preHpValue, float curHpValur)
    {
        // A call with both fractions at 1 (full health, no change) shows nothing.
        if (preHpValue == 1 && curHpValur == 1)
        {
            return;
        }
        // Bars from NewHpBarItem are inactive, so Awake may not have run on the first call; the
        // width is then read here instead.
        if(m_cacheBarMaxHpValue==0)
        {
            m_cacheBarMaxHpValue = BackGroundBar.width;
            
                }


        m_ShowTime = 0;
        m_preHpValue = Progress.width;
        // For example, a full width of 60 and a fraction of 0.25 give 15 px.
        m_curHpValue = (int)(curHpValur * m_cacheBarMaxHpValue);
        // True when the new width is larger than the current one; it chooses the trailing bar's
        // direction and speed in Update.
        m_IsPlayerProgressBar = m_curHpValue > m_preHpValue;
        // The trailing bar starts from the previous width only when the bar was hidden; a hit
        // while it is still showing keeps the current trailing value.
        if (!m_Active)
        {
            m_curAniHpValue = m_preHpValue;
        }
        Progress.width = m_curHpValue;
        Progress.gameObject.SetActive(m_curHpValue > 2);
        UpdatePosition();
        gameObject.SetActive(true);
        m_Active = true;
    }
}
