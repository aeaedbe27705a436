/*
 * Gives a UI frame a zoom-in when opened and a zoom-out when closed by tweening the orthographic
 * size of this object's camera. Opening tweens the size from ScaleFrom to 1 with easeOutBack, and
 * closing tweens from 1 to ScaleFrom with easeInBack. Both tweens pass through ScaleUpdate, which
 * exaggerates the dip below 1 and reports each size to ScaleUpdateCallback. When the close tween
 * ends, the frame set through SetFrame is marked off screen and deactivated through the frame
 * manager. Disabling resets the frame's flags and moves the camera far out.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2;

public class GUIShowAnim : MonoBehaviour
{
    private GUIFrame m_Frame;
    /// <summary>
    /// The camera is looked up lazily in several places, because OnEnable and PlayCloseAni can run
    /// before Start.
    /// </summary>
    private Camera m_Camra;

    public delegate void ScaleUpdateHandler(float val);
    public ScaleUpdateHandler ScaleUpdateCallback;

    public delegate void ScaleCompletedHandler();
    public ScaleCompletedHandler ScaleCompletedCallback;

    public float OpenAnimationTime = 0.2f;
    public float CloseAnimationTime = 0.1f;
    /// <summary>
    /// With an orthographic camera a larger size shows content smaller, so the open tween going
    /// from 1.1 to 1 makes the UI appear to grow into place.
    /// </summary>
    public float ScaleFrom = 1.1f;
    public float minSize = 0.9f;
	public float outBackParam = 5;

    /// <summary>
    /// Rest size that the open tween ends at and the close tween starts from.
    /// </summary>
    private float m_orthographicSizeScale = 1;

    void Start()
    {
        if (null == m_Camra)
        {
            m_Camra = GetComponent<Camera>();
        }
    }

    void OnEnable()
    {
        // A frame whose UI is already loaded snaps straight to rest size and skips the open
        // animation.
        if (m_Frame != null && m_Frame.m_UILoaded)
        {
            m_Camra.orthographicSize = 1;
            return;
        }

        if (null == m_Camra)
        {
            m_Camra = GetComponent<Camera>();
        }
        // The open tween starts after a 0.05 s delay and lasts OpenAnimationTime; easeOutBack
        // overshoots below 1 before settling.
        iTween.ValueTo(gameObject, iTween.Hash("from", ScaleFrom, "to", m_orthographicSizeScale, "time", OpenAnimationTime, "delay", 0.05f, "easetype", iTween.EaseType.easeOutBack, "onupdate", "ScaleUpdate", "oncomplete", "ScaleCompleted"));
    }

    void OnDisable()
    {
        if (null == m_Camra)
        {
            return;
        }
        
        if (m_Frame != null)
        {
            m_Frame.m_bNotInScreen = false;
            m_Frame.m_UILoaded = false;
        }
        // A size of 1000 draws the UI at a thousandth of its normal scale until the next open
        // tween runs.
        m_Camra.orthographicSize = 1000;
    }

    void ScaleCompleted()
    {
        if (ScaleCompletedCallback != null)
        {
            ScaleCompletedCallback();
        }
    }

    void ScaleUpdate(float val)
    {
        if (null == m_Camra)
        {
            return;
        }

		// Any value below the rest size is pushed five times further down and then clamped. For
		// example, 0.99 becomes 1 - 0.01 * 5 = 0.95, while 0.97 gives 0.85 and is clamped to
		// minSize 0.9.
		if (val<m_orthographicSizeScale) {
			float offset = m_orthographicSizeScale-val;
			offset*=outBackParam;
			val = m_orthographicSizeScale-offset;
			if(val<minSize)
			{
				val = minSize;
			}
		}

        m_Camra.orthographicSize = val;
        if (ScaleUpdateCallback != null)
        {
            ScaleUpdateCallback(val);
        }
    }

    public void SetFrame(GUIFrame gf)
    {
        m_Frame = gf;
    }

    /// <summary>
    /// easeInBack first dips below 1 before rising to ScaleFrom, and ScaleUpdate amplifies that dip
    /// as well.
    /// </summary>
    public void PlayCloseAni()
    {
        if (null == m_Camra)
        {
            m_Camra = GetComponent<Camera>();
        }
        iTween.ValueTo(gameObject, iTween.Hash("from", m_orthographicSizeScale, "to", ScaleFrom, "time", CloseAnimationTime, "easetype", iTween.EaseType.easeInBack, "onupdate", "ScaleUpdate", "oncomplete", "OnCloseFinished"));
    }

    public float GetCameraStartSize()
    {
        return ScaleFrom;
    }

    /// <summary>
    /// Runs when the close tween ends and does nothing if no frame was set.
    /// </summary>
    void OnCloseFinished()
    {
		if(m_Frame != null)
        {
            m_Frame.m_bNotInScreen = true;
            App.Instance.GUIFrameMgr.DeActive(m_Frame.FrameID, false);
        }
    }
}
