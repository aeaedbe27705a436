/*
 * Shows one alliance's summary row and opens its detail frame on click. InitAllianceItem stores
 * the record, turns its first four icon values into sprite names, and pushes level, rank, name and
 * member count through the public setters. OnClick passes the stored record to
 * AllianceInformationFrame through a static field before activating that frame.
 */
using UnityEngine;

using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;

using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.HttpMsgSender;


public class AllinceInfoItem : MonoBehaviour 
{

	public GameObject Pic0;
	public GameObject Pic1;
	public GameObject Pic2;
	public GameObject Pic3;
	public GameObject Rank;
	public GameObject Level;
	public GameObject Name;
	public GameObject PeopleNum;

    private PBViewAllianceSimple m_allianceSimple;
	
    // Use this for initialization
    void Start() 
    {    
    }
	
	// Update is called once per frame
	void Update() 
	{	
	}
	
	/// <summary>
	/// Sprite names are the decimal text of the value, so 3 selects the sprite named "3".
	/// </summary>
	private string IndexToIcon(int index)
	{
		return index.ToString();
	}
	
	private void InitAllianceItem(PBViewAllianceSimple item)
	{
        m_allianceSimple = item;
		
		// 设置联盟Pic
		string pic0 = IndexToIcon(item.icons[0]);
		string pic1 = IndexToIcon(item.icons[1]);
		string pic2 = IndexToIcon(item.icons[2]);
		string pic3 = IndexToIcon(item.icons[3]);
		
		SetAlliancePic(pic0, pic1, pic2, pic3);
		SetLevel(item.level);
        SetRank(item.rank);
		SetName(item.allianceName);
		SetPeopleNum(item.count);
	}

    public void SetAlliancePic(string _pic0, string _pic1, string _pic2, string _pic3)
    {
        Pic0.GetComponent<UISprite>().spriteName = _pic0;
        Pic1.GetComponent<UISprite>().spriteName = _pic1;
        Pic2.GetComponent<UISprite>().spriteName = _pic2;
        Pic3.GetComponent<UISprite>().spriteName = _pic3;
    }

	public void SetLevel(int level)
	{
		Level.GetComponent<UILabel>().text = level.ToString();
	}
    public void SetRank(int rank)
    {
        Rank.GetComponent<UILabel>().text = rank.ToString();
    }
	public void SetName(string name)
	{
		Name.GetComponent<UILabel>().text = name.ToString();
	}
	public void SetPeopleNum(int num)
	{
		PeopleNum.GetComponent<UILabel>().text = num.ToString();
	}
    

    //查看联盟信息
	private void OnClick()
	{
        // The static field is assigned before Active so the frame can read the record when it
        // opens; before InitAllianceItem has run, this passes null.
        AllianceInformationFrame.allianceInfo = m_allianceSimple;
        App.Instance.GUIFrameMgr.Active(GUIFrameID.AllianceInformation);
	}

   
}
