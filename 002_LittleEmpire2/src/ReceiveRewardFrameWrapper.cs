/*
 * Shows a received-reward popup. SetData copies the reward list, treating null as empty, and
 * rebuilds the grid from the RewardItem template, then sizes the background and centres a short
 * single row. SetTitle picks the heading from the ReceiveReward frame's ShowType.
 */
using LittleEmpire2;

using LittleEmpire2.GameLogic.UI;

using LittleEmpire2.GameLogic.UI.LogicFrame;

using LittleEmpire2.UnityEx;


using UnityEngine;
using System.Collections.Generic;

public class ReceiveRewardFrameWrapper : MonoBehaviour
{
    public UILabel LabelTitle;
    public UIGrid Grid;
    public AdventureSweepRewardItem RewardItem;
    public UISprite BgSprite;
    public GameObject PanelContent;
    public Transform ItemGroupTrans;
    
    private List<com.zenmera.highlordserver.proto.view.PBViewReward> m_rewardList = new List<com.zenmera.highlordserver.proto.view.PBViewReward>() ;
    
    private float mInitPosX = -1;
    
	// Use this for initialization
	void Awake () 
    {
        // Records the baseline x used for centring; it is captured before any SetData, so repeated
        // refreshes do not add up offsets.
        mInitPosX = ItemGroupTrans.transform.localPosition.x;
	}
    
	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}
    
    private void RefreshUI()
    {
        Grid.gameObject.RemoveAllChildren();

        for(int i = 0; i < m_rewardList.Count; i++)
        {
            GameObject item = (GameObject)GameObject.Instantiate(RewardItem.gameObject);
            item.SetActive(true);
            item.transform.parent = Grid.transform;
            item.transform.ResetLocalTRS();
            item.GetComponent<AdventureSweepRewardItem>().SetData(m_rewardList[i]);
        }

        Grid.repositionNow = true;

        //Deal with position
        int t_lineIndex = (m_rewardList.Count - 1) / Grid.maxPerLine;
        // t_lineIndex is the zero-based index of the last row, so 7 rewards at 5 per line give 1,
        // and an empty list gives (-1)/5, which truncates to 0. Each extra row raises the content
        // by half a cell and grows the background by one cell.
        PanelContent.transform.localPosition = new Vector3(PanelContent.transform.localPosition.x, t_lineIndex * Grid.cellHeight * 0.5f, PanelContent.transform.localPosition.z);
        BgSprite.height = 200 + (int)(Grid.cellHeight * t_lineIndex);
        BgSprite.MarkAsChanged();
        
        // A row shorter than maxPerLine is shifted right by half a cell for each empty slot, so 3
        // of 5 with 100-wide cells moves 100.
        if(m_rewardList.Count >= Grid.maxPerLine)
        {
            ItemGroupTrans.transform.localPosition = new Vector3(mInitPosX, ItemGroupTrans.transform.localPosition.y, ItemGroupTrans.transform.localPosition.z);
        }
        else
        {
            ItemGroupTrans.transform.localPosition = new Vector3(mInitPosX + (Grid.maxPerLine - m_rewardList.Count) * Grid.cellWidth * 0.5f, ItemGroupTrans.transform.localPosition.y, ItemGroupTrans.transform.localPosition.z);
        }
    }
    
    public void SetTitle () 
    {
        ReceiveRewardFrame t_frame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.ReceiveReward) as ReceiveRewardFrame;

        // ShowType 2 selects text_751, and every other value selects text_570.
        if (t_frame.ShowType == 2)
        {
            LabelTitle.text = App.Instance.TextMgr.GetMutiText("text_751");
        }
        else
        {
            LabelTitle.text = App.Instance.TextMgr.GetMutiText("text_570");
        }
	}

	public void SetData(List<com.zenmera.highlordserver.proto.view.PBViewReward> rewardList)
	{
        m_rewardList.Clear();

        if(null != rewardList)
        {
            m_rewardList.AddRange(rewardList);
        }
		
		RefreshUI();
	}
}
