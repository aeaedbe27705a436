using UnityEngine;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2;

public class FormationItem : MonoBehaviour
{
    public GameObject Icon;
    public GameObject AddSprite;
    
    public UILabel FormationName;

    int m_curFormationID;
    int m_state;//-1保存状态，0设置状态，1使用状态
    string m_name;

    // Use this for initialization
    void Start ()
    {
    }
    
    // Update is called once per frame
    void Update ()
    {
    }

    /// <summary>
    /// A state other than -1, 0 or 1 leaves the visuals unchanged but is still stored, and OnClick
    /// then does nothing.
    /// </summary>
    public void Refresh(int state,int id, string name)
    { 
        if (state == -1)
        {
            Icon.SetActive(false);
            AddSprite.SetActive(true);
            FormationName.text = string.Empty;
        }
        else if (state == 0 || state == 1)
        {
            Icon.SetActive(true);
            AddSprite.SetActive(false);
            FormationName.text = name;
        }

        m_curFormationID = id;
        m_name = name;
        m_state = state;
    }

    void OnClick()
    {
        if (m_state == -1)//保存
        {
            FormationSetNameFrame.formationIndex = m_curFormationID;
            // The auto name is the formation_save_auto_name text, formatted with the slot id as
            // its only argument.
            FormationSetNameFrame.formationName = string.Format(App.Instance.TextMgr.GetMutiText("formation_save_auto_name"), m_curFormationID.ToString());
            App.Instance.GUIFrameMgr.Active(GUIFrameID.FormationSetName);
        }
        else if (m_state == 0)//设置
        {
            DataSysFormantion dsf = App.Instance.DataSysMgr.GetDataSys(DataSysID.Formation) as DataSysFormantion;
            // Reads the saved layout for this slot so that the naming frame starts with its
            // current name.
            PBViewLayout item = dsf.LoadFormation(m_curFormationID);           

            FormationSetNameFrame.formationIndex = m_curFormationID;
            FormationSetNameFrame.formationName = item.name;
            App.Instance.GUIFrameMgr.Active(GUIFrameID.FormationSetName);
        }
        else if (m_state == 1)//使用
        {
            (App.Instance.GameStateMgr.CurrentState as Battle3DState).LoadFormation(m_curFormationID);
           
            // Closes the formation frame after the battle state has loaded the layout.
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.Formation, false);
        }
    }
}
