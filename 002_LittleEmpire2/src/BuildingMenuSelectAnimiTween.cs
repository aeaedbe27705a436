/*
 * Plays an entrance animation for up to eight menu buttons and fades the panel in. When the
 * component is enabled, OnEnable records each button's resting local position and moves the button
 * 113 units below it. It also sets staggered start times and starts a 0.3 s iTween fade of
 * Panel.alpha from 0 to 1. Each frame, Update compares a shared time counter with every waiting
 * button's start time and hands ready buttons to BeginValueTo. BeginValueTo tweens the button's y
 * back up through the numbered OnUpdate and OnCloseFinished callbacks. OnDisable puts every button
 * and the panel alpha back, so the next enable starts from rest again.
 */
using UnityEngine;
using LittleEmpire2;

public class BuildingMenuSelectAnimiTween : MonoBehaviour {

    /// <summary>
    /// OnEnable and OnDisable loop over all eight indices and dereference GetBtn's result, so all
    /// of Btn1 to Btn8 must be assigned in the inspector.
    /// </summary>
    private const int MaxButtonCount = 8;

    /// <summary>
    /// GetBtn maps Btn1 to Btn8 onto indices 0 to 7.
    /// </summary>
    public GameObject Btn1;
    public GameObject Btn2;
    public GameObject Btn3;
    public GameObject Btn4;
    public GameObject Btn5;
    public GameObject Btn6;
    public GameObject Btn7;
    public GameObject Btn8;
    public UIPanel Panel;

    /// <summary>
    /// Shared counter, reset in OnEnable, that Update compares with each button's entry in m_Times.
    /// </summary>
    private float m_CurTime = 0;

    /// <summary>
    /// Working position of each button; it starts 113 units below rest, and the tween callbacks
    /// overwrite only its y.
    /// </summary>
    private Vector3[] m_CurPos = new Vector3[MaxButtonCount];

	/// <summary>
	/// Resting local positions captured in OnEnable; they are both the tween targets and what
	/// OnDisable restores.
	/// </summary>
	private Vector3[] m_PrePos = new Vector3[MaxButtonCount];

	/// <summary>
	/// Start thresholds i * 0.2, giving 0, 0.2, 0.4 and so on up to 1.4 for index 7.
	/// </summary>
	private float[] m_Times = new float[MaxButtonCount];

	private float m_Intervals = 1.1f;

	/// <summary>
	/// Becomes true once a button's tween has started, so Update never starts a second one for it.
	/// </summary>
	private bool[] m_Begin = new bool[MaxButtonCount];

	/// <summary>
	/// How far below its rest position each button starts, in local units.
	/// </summary>
	private float m_Positions = 113;

    /// <summary>
    /// Duration in seconds shared by the alpha fade and every button tween.
    /// </summary>
    private float m_Times_2 = 0.3f;



	// Use this for initialization
	void Start () {
	
	}
	
    /// <summary>
    /// The current localPosition is taken as the rest position, which is only correct because
    /// OnDisable moved every button back before the component was last switched off.
    /// </summary>
    void OnEnable() {
		for (int i = 0; i < MaxButtonCount; i++) {
            m_Times[i] = i * 0.2f;
			m_CurTime = 0;
			m_PrePos[i] = GetBtn (i).transform.localPosition;
			m_CurPos [i] = m_PrePos [i];
			// For example, a button resting at y = 200 is placed at y = 87 and later rises back to
			// 200.
			m_CurPos [i].y = m_CurPos[i].y - m_Positions;
			GetBtn (i).transform.localPosition = m_CurPos[i];
			m_Begin[i] = false;
		}
        Panel.alpha = 0;
        // easeOutBack can carry the value past 1 before it settles there; OnUpdateAlpha receives
        // every intermediate value.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", m_Times_2, "easetype", iTween.EaseType.easeOutBack, "onupdate", "OnUpdateAlpha", "oncomplete", "OnCloseFinishedAlpha"));
	}

    /// <summary>
    /// iTween reports progress by calling a method by name with only the value, so each index needs
    /// its own pair of callbacks instead of one method taking the index. An index of 8 or more
    /// throws at m_Begin[index] before the switch is reached.
    /// </summary>
    void BeginValueTo(int index)
    {
        // Set before the tween starts so that the next Update skips this button.
        m_Begin[index] = true;
        switch (index)
        {
            case 0:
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
            case 6:
                iTween.ValueTo(gameObject, iTween.Hash("from", m_CurPos[6].y, "to", m_PrePos[6].y, "time", m_Times_2, "easetype", iTween.EaseType.easeOutBack, "onupdate", "OnUpdate6", "oncomplete", "OnCloseFinished6"));
                break;
            case 7:
                iTween.ValueTo(gameObject, iTween.Hash("from", m_CurPos[7].y, "to", m_PrePos[7].y, "time", m_Times_2, "easetype", iTween.EaseType.easeOutBack, "onupdate", "OnUpdate7", "oncomplete", "OnCloseFinished7"));
                break;
        }
    }


	/// <summary>
	/// Each OnCloseFinished method runs when its button's tween ends and snaps the button exactly
	/// to its recorded rest position.
	/// </summary>
	void OnCloseFinished0(){
		GetBtn (0).transform.localPosition = m_PrePos [0];
    }

	void OnCloseFinished1(){
		GetBtn (1).transform.localPosition = m_PrePos [1];
	}

	void OnCloseFinished2(){
		GetBtn (2).transform.localPosition = m_PrePos [2];
	}

	void OnCloseFinished3(){
		GetBtn (3).transform.localPosition = m_PrePos [3];
	}

    void OnCloseFinished4()
    {
        GetBtn(4).transform.localPosition = m_PrePos[4];
    }

    void OnCloseFinished5()
    {
        GetBtn(5).transform.localPosition = m_PrePos[5];
    }

    void OnCloseFinished6()
    {
        GetBtn(6).transform.localPosition = m_PrePos[6];
    }

    void OnCloseFinished7()
    {
        GetBtn(7).transform.localPosition = m_PrePos[7];
    }

    void OnUpdateAlpha(float val){
        Panel.alpha = val;
    }

    /// <summary>
    /// Each OnUpdate method changes only y; x and z stay as copied from m_PrePos in OnEnable.
    /// </summary>
    void OnUpdate0(float val)
    {
        m_CurPos[0].y = val;
        GetBtn(0).transform.localPosition = m_CurPos[0];
    }

	void OnUpdate1(float val){
		m_CurPos[1].y = val;
		GetBtn(1).transform.localPosition = m_CurPos[1];
    }

	void OnUpdate2(float val){
		m_CurPos[2].y = val;
		GetBtn(2).transform.localPosition = m_CurPos[2];
	}

	void OnUpdate3(float val){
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

    void OnUpdate6(float val)
    {
        m_CurPos[6].y = val;
        GetBtn(6).transform.localPosition = m_CurPos[6];
    }

    void OnUpdate7(float val)
    {
        m_CurPos[7].y = val;
        GetBtn(7).transform.localPosition = m_CurPos[7];
    }


	/// <summary>
	/// Any index outside 0 to 7 returns null.
	/// </summary>
	GameObject GetBtn(int index){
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
            case 6:
                res = Btn7;
                break;
            case 7:
                res = Btn8;
                break;
        }
		return res;
	}

	/// <summary>
	/// Restoring positions here keeps OnEnable correct. If the component were disabled
	/// mid-animation without this, the lowered position would be recorded as the new rest and the
	/// buttons would sink further on every reopen.
	/// </summary>
	void OnDisable(){
		for (int i = 0; i < MaxButtonCount; i++) {
			GetBtn (i).transform.localPosition = m_PrePos [i];
		}
        Panel.alpha = 1;
	}


	// Update is called once per frame
	void Update () {

        // Buttons are started one by one as the counter passes each threshold; the loop continues
        // rather than breaks, so a later button is still checked in the same frame.
        for (int i = 0; i < MaxButtonCount; i++) {

            if (m_Begin [i]) {
				continue;
			}
                
			// The addition sits inside the loop, so the counter grows once for each button still
			// waiting in that frame. With 0.02 s frames, the first Update starts button 0 and
			// leaves the counter at 0.16 after eight additions.
			m_CurTime += App.Instance.Clock.ElapsedTimeFloat;
			if (m_CurTime < m_Times [i]) {
				continue;
			}
            BeginValueTo(i);
		}
	}

	/// <summary>
	/// Sets the alpha of every UISprite under the given button and logs the change.
	/// </summary>
	void ChangeButtonAlpha(int btnIndex, float alpha){
		UISprite[] sps = GetBtn (btnIndex).GetComponentsInChildren<UISprite> ();
        Logger.Log("Change alpha [" + btnIndex + "] to: " + alpha);
		foreach (UISprite sp in sps) {
            // Color is a struct, so the copy is changed and assigned back to the sprite.
            Color color = sp.color;
            color.a = alpha;
            sp.color = color;
		}
	}

}
