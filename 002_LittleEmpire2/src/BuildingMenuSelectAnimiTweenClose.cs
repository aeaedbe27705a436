/*
 * Lowers six menu buttons and fades the panel in, then lets each button be tweened back to rest on
 * request. Begin records each button's resting local position, moves the button 113 units down,
 * sets start times of i * 0.2 s and starts a 0.3 s iTween fade of Panel.alpha from 0 to 1.
 * BeginValueTo(i) then tweens button i's y back to rest through its numbered OnUpdate and
 * OnCloseFinished callbacks. Begin must run before BeginValueTo, because it fills the position
 * arrays that BeginValueTo reads.
 */
using UnityEngine;

public class BuildingMenuSelectAnimiTweenClose : MonoBehaviour
{
    /// <summary>
    /// GetBtn maps Btn1 to Btn6 onto indices 0 to 5; Begin dereferences all six, so each must be
    /// assigned.
    /// </summary>
    public GameObject Btn1;
    public GameObject Btn2;
    public GameObject Btn3;
    public GameObject Btn4;
    public GameObject Btn5;
    public GameObject Btn6;
    public UIPanel Panel;

    private float m_CurTime = 0;

    /// <summary>
    /// Working position of each button; after Begin it lies 113 units below rest, and the tween
    /// callbacks overwrite only its y.
    /// </summary>
    private Vector3[] m_CurPos = new Vector3[6];

    /// <summary>
    /// Resting local positions captured by Begin; they are the tween targets and the points
    /// OnCloseFinished snaps to.
    /// </summary>
    private Vector3[] m_PrePos = new Vector3[6];

    /// <summary>
    /// Filled by Begin with i * 0.2, giving 0 to 1.0 for the six buttons.
    /// </summary>
    private float[] m_Times = new float[6];

    private float m_Intervals = 1.1f;

    /// <summary>
    /// Set by BeginValueTo when a button's tween is started.
    /// </summary>
    private bool[] m_Begin = new bool[6];

    /// <summary>
    /// Drop distance below rest, in local units.
    /// </summary>
    private float m_Positions = 113;

    /// <summary>
    /// Duration in seconds of the fade and of each button tween.
    /// </summary>
    private float m_Times_2 = 0.3f;



    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Begin treats each button's current localPosition as its rest position. Calling it again
    /// before the buttons are back at rest would record the lowered positions and push the buttons
    /// another 113 units down.
    /// </summary>
    void Begin()
    {
        for (int i = 0; i < 6; i++)
        {
            m_Times[i] = i * 0.2f;
            m_CurTime = 0;
            m_PrePos[i] = GetBtn(i).transform.localPosition;
            m_CurPos[i] = m_PrePos[i];
            // For example, a rest y of 150 becomes a starting y of 37.
            m_CurPos[i].y = m_CurPos[i].y - m_Positions;
            GetBtn(i).transform.localPosition = m_CurPos[i];
            m_Begin[i] = false;
        }
        Panel.alpha = 0;
        // easeOutBack can push the alpha past 1 before it settles; OnUpdateAlpha applies every
        // intermediate value.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", m_Times_2, "easetype", iTween.EaseType.easeOutBack, "onupdate", "OnUpdateAlpha", "oncomplete", "OnCloseFinishedAlpha"));
    }

    /// <summary>
    /// iTween calls back by method name with only the tweened value, so each index gets its own
    /// callbacks. An index of 6 or more throws at m_Begin[index].
    /// </summary>
    void BeginValueTo(int index)
    {
        m_Begin[index] = true;
        switch (index)
        {
            case 0:
                // The tween runs from the lowered y back to the rest y over 0.3 s.
                iTween.ValueTo(gameObject, iTween.Hash("from", m_CurPos[0].y, "to", m_PrePos[0].y, "time", m_Times_2, "easetype", iTween.EaseType.easeOutBack, "onupdate", "OnUpdate0", "oncomplete", "OnCloseFinished0"));
                break;
            case 1:
                iTween.ValueTo(gameObject, iTween.Hash("from", m_CurPos[1].y, "to", m_PrePos[1].y, "time", m_Times_2, "easetype", iTween.EaseType.easeOutBack, "onupdate", "OnUpdate1", "oncomplete", "OnCloseFinished1"));
                break;
            case 2:
                iTween.ValueTo(gameObject, iTween.Hash("from", m_CurPos[2].y, "to", m_PrePos[2].y, "time", m_Times_2, "easetype", iTween.EaseType.easeOutBack, "onupdate", "OnUpdate2", "oncomplete", "OnCloseFinished2"));
                break;
            case 3:
                iTween.ValueTo(gameObject, iTween.Hash("from", m_CurPos[3].y, "to", m_PrePos[3].y, "time", m_Times_2, "easetype", iTween.EaseType.easeOutBack, "onupdate", "OnUpdate3", "oncomplete", "OnCloseFinished3"));
                break;
            case 4:
                iTween.ValueTo(gameObject, iTween.Hash("from", m_CurPos[4].y, "to", m_PrePos[4].y, "time", m_Times_2, "easetype", iTween.EaseType.easeOutBack, "onupdate", "OnUpdate4", "oncomplete", "OnCloseFinished4"));
                break;
            case 5:
                iTween.ValueTo(gameObject, iTween.Hash("from", m_CurPos[5].y, "to", m_PrePos[5].y, "time", m_Times_2, "easetype", iTween.EaseType.easeOutBack, "onupdate", "OnUpdate5", "oncomplete", "OnCloseFinished5"));
                break;
        }
    }


    /// <summary>
    /// Each OnCloseFinished method snaps its button exactly onto the recorded rest position when
    /// its tween ends.
    /// </summary>
    void OnCloseFinished0()
    {
        GetBtn(0).transform.localPosition = m_PrePos[0];
    }

    void OnCloseFinished1()
    {
        GetBtn(1).transform.localPosition = m_PrePos[1];
    }

    void OnCloseFinished2()
    {
        GetBtn(2).transform.localPosition = m_PrePos[2];
    }

    void OnCloseFinished3()
    {
        GetBtn(3).transform.localPosition = m_PrePos[3];
    }

    void OnCloseFinished4()
    {
        GetBtn(4).transform.localPosition = m_PrePos[4];
    }

    void OnCloseFinished5()
    {
        GetBtn(5).transform.localPosition = m_PrePos[5];
    }


    void OnUpdateAlpha(float val)
    {
        Panel.alpha = val;
    }

    /// <summary>
    /// Each OnUpdate method writes only y, keeping the x and z copied from the rest position.
    /// </summary>
    void OnUpdate0(float val)
    {
        m_CurPos[0].y = val;
        GetBtn(0).transform.localPosition = m_CurPos[0];
    }

    void OnUpdate1(float val)
    {
        m_CurPos[1].y = val;
        GetBtn(1).transform.localPosition = m_CurPos[1];
    }

    void OnUpdate2(float val)
    {
        m_CurPos[2].y = val;
        GetBtn(2).transform.localPosition = m_CurPos[2];
    }

    void OnUpdate3(float val)
    {
        m_CurPos[3].y = val;
        GetBtn(3).transform.localPosition = m_CurPos[3];
    }

    void OnUpdate4(float val)
    {
        m_CurPos[4].y = val;
        GetBtn(4).transform.localPosition = m_CurPos[4];
    }

    void OnUpdate5(float val)
    {
        m_CurPos[5].y = val;
        GetBtn(5).transform.localPosition = m_CurPos[5];
    }


    /// <summary>
    /// Any index outside 0 to 5 returns null.
    /// </summary>
    GameObject GetBtn(int index)
    {
        GameObject res = null;
        switch (index)
        {
            case 0:
                res = Btn1;
                break;
            case 1:
                res = Btn2;
                break;
            case 2:
                res = Btn3;
                break;
            case 3:
                res = Btn4;
                break;
            case 4:
                res = Btn5;
                break;
            case 5:
                res = Btn6;
                break;
        }
        return res;
    }

    /// <summary>
    /// Nothing is restored here, so the buttons stay wherever they were when the component was
    /// disabled.
    /// </summary>
    void OnDisable()
    {
       
    }


    // Update is called once per frame
    void Update()
    {


    }

    /// <summary>
    /// Sets the alpha of every UISprite under the chosen button; Color is a struct, so each copy is
    /// changed and assigned back.
    /// </summary>
    void ChangeButtonAlpha(int btnIndex, float alpha)
    {
        UISprite[] sps = GetBtn(btnIndex).GetComponentsInChildren<UISprite>();
        Logger.Log("Change alpha [" + btnIndex + "] to: " + alpha);
        foreach (UISprite sp in sps)
        {
            Color color = sp.color;
            color.a = alpha;
            sp.color = color;
        }
    }

}
