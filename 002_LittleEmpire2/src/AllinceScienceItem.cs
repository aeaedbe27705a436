/*
 * Shows one alliance tech entry: its level, a count, and an icon chosen by level from the tech
 * config. InitScienceItem stores the entry and fills the labels and picture. UpdateScienceItem
 * reloads the entry by id from AllianceMainFrameWrapper.haveAllianceItem, and a click reports the
 * id to ancestors.
 */
using UnityEngine;
using LittleEmpire2;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.HttpMsgSender;

public class AllinceScienceItem : MonoBehaviour 
{
	public GameObject Picture;
	public GameObject Level;
	public GameObject Limit;
	
    //科技信息   
    private AllianceItemData m_scienceItem;

	// Use this for initialization
	void Start() 
	{
	
	}
	
	// Update is called once per frame
	void Update() 
	{
	}

    public void SetPicture(string pic)
	{
        Picture.GetComponent<UISprite>().spriteName = pic;
	}
	
    public void SetTechLevel(int levelPic)
	{
        // Negative levels show as 0, e.g. -1 displays "0"; SetAllianceLimit clamps its value the
        // same way.
        if (levelPic < 0)
        {
            levelPic = 0;
        }
        Level.GetComponent<UILabel>().text = levelPic.ToString();
	}
	
	public void SetAllianceLimit(int limit)
	{
        if (limit < 0)
        {
            limit = 0;
        }
		Limit.GetComponent<UILabel>().text = limit.ToString();
	}
	
	public void InitScienceItem(AllianceItemData item)
	{
        m_scienceItem = item;
		//投放数据
        SetTechLevel(m_scienceItem.level);
        SetAllianceLimit(m_scienceItem.count);
        PBAllianceTechConf allianceTechConf = App.Instance.configMgr.GetAllianceTechConf(item.id);
        if (null != allianceTechConf)
        {
            // The icon index uses the same clamp, so level 2 uses levelConf[2] and -1 uses
            // levelConf[0]; without a config the previous sprite stays.
            int techIndex = 0;
            if (m_scienceItem.level >= 0)
            {
                techIndex = m_scienceItem.level;
            }
            SetPicture(allianceTechConf.levelConf[techIndex].icon);
        }
	}

    /// <summary>
    /// 更新科技信息
    /// </summary>
    public void UpdateScienceItem()
    {
        // InitScienceItem must run first to set m_scienceItem; an id absent from the map leaves
        // the item unchanged.
        if (AllianceMainFrameWrapper.haveAllianceItem.ContainsKey(m_scienceItem.id))
        {
            InitScienceItem(AllianceMainFrameWrapper.haveAllianceItem[m_scienceItem.id]);
        }
    }

    //选择科技
	private void OnClick()
	{
        // SendMessageUpwards calls RefreshAllianceTech on this object and each of its ancestors,
        // passing the tech id.
        gameObject.SendMessageUpwards("RefreshAllianceTech", m_scienceItem.id);
	}
	
}
