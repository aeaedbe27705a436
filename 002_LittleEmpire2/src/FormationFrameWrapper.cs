/*
 * Lists saved formations in a grid. InitUI empties the grid and creates one item for each saved
 * formation in slots 1 to 8, stopping at the first empty slot. When FormationFrame.curIndex is 0,
 * it adds a blank item for the next slot if fewer than eight exist and sets the title to text_49;
 * otherwise the title is text_50. AutoFormation passes the call to the current Battle3DState.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;


public class FormationFrameWrapper : MonoBehaviour {
   public GameObject Grid;
   public GameObject FormationItem;
   public GameObject AutoButton;

    public UILabel TitleText1;
    public UILabel TitleText2;
    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void InitUI() {

        // Destroy only takes effect at the end of the frame, so the old items are deactivated
        // first to keep them hidden in the meantime.
        Radical.DeactivateChildren(Grid.transform);
        Radical.DestroyChildren(Grid.transform);

        int iSize = 0;
        
        // Slots are 1-based; the break at the first empty slot means later slots are not listed,
        // and iSize counts the slots listed.
        for (int i = 1; i <= 8; ++i)
        {
            LittleEmpire2.GameLogic.DataSystem.DataSysFormantion dataFormation = App.Instance.DataSysMgr.GetDataSys(DataSysID.Formation) as LittleEmpire2.GameLogic.DataSystem.DataSysFormantion;
            com.zenmera.highlordserver.proto.view.PBViewLayout  formation = dataFormation.LoadFormation(i);
            if (formation != null)
            {
                GameObject objFormation = Instantiate(FormationItem) as GameObject;

                objFormation.SetActive(true);
                objFormation.transform.parent = Grid.transform;
                objFormation.transform.localPosition = Vector3.zero;
                objFormation.transform.localScale = Vector3.one;

                objFormation.GetComponent<FormationItem>().Refresh(LittleEmpire2.GameLogic.UI.FormationFrame.curIndex,i, formation.name);
            }
            else
            { 
                break;
            }
            iSize++;
        }

        if (LittleEmpire2.GameLogic.UI.FormationFrame.curIndex == 0)
        {
            // For example, three saved formations give a blank item for slot 4, passed -1 as its
            // first argument; with eight saved, no blank item is added.
            if (iSize < 8)
            {
                GameObject objFormation = Instantiate(FormationItem) as GameObject;
                
                
                objFormation.SetActive(true);                
                objFormation.transform.parent = Grid.transform;
                objFormation.transform.localPosition = Vector3.zero;
                objFormation.transform.localScale = Vector3.one;
                
                objFormation.GetComponent<FormationItem>().Refresh(-1, iSize + 1, "");
            }
            TitleText1.text = App.Instance.TextMgr.GetMutiText("text_49");
            TitleText2.text = App.Instance.TextMgr.GetMutiText("text_49"); ;
        }
        else
        {
            TitleText1.text = App.Instance.TextMgr.GetMutiText("text_50");
            TitleText2.text = App.Instance.TextMgr.GetMutiText("text_50");
        }


        // Asks the UIGrid to lay out the newly added items.
        Grid.GetComponent<UIGrid>().repositionNow = true;
    }


    /// <summary>
    /// The as-cast gives null when the current state is not a Battle3DState, and the call then
    /// throws.
    /// </summary>
    public void AutoFormation()
    {
        (App.Instance.GameStateMgr.CurrentState as LittleEmpire2.GameLogic.GameState.Battle3DState).AutoFormation();
    }
}
