/*
 * Shows one soldier production entry: its count, the icon from the warrior config at level 0, and
 * mHarvestTime. InitRecruitmentItem writes the raw mHarvestTime. Each frame, Update rewrites it
 * truncated to an int, so 12.7 shows as 12. A click sends a RecruitmentItemMsg carrying Info.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.DataSystem;

public class RecruitmentItem : MonoBehaviour
{
    public SoldierProduceInfo Info;
    public GameObject Icon;
    public GameObject NumLabel;
    public GameObject LeftTimeLabel;
    
	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update ()
    {
        if(Info == null)
        {
            return;
        }
        UILabel leftLabel = LeftTimeLabel.GetComponent< UILabel >();
        leftLabel.text =  ( (int)Info.mHarvestTime ).ToString();
	}

   void InitRecruitmentItem(SoldierProduceInfo info)
   {
       Info = info;
       UILabel numLabel = NumLabel.GetComponent<UILabel>();
       numLabel.text = info.mCount.ToString();


       
       UILabel leftLabel = LeftTimeLabel.GetComponent<UILabel>();
       leftLabel.text = info.mHarvestTime.ToString();

       UISprite icon = Icon.GetComponent<UISprite>();
       com.zenmera.highlordserver.proto.config.PBWarriorConf conf = App.Instance.configMgr.GetWarriorConf(Info.mSoldierId, 0);
       if(null != conf)
       {
           // If no config is found, the icon keeps its previous sprite.
           icon.spriteName = conf.icon;
       }
       
   }

   void OnClick()
   {
       RecruitmentItemMsg msg = new RecruitmentItemMsg("RecruitmentItemMsg");
       msg.soldierproduceinfo = Info;
       App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg);
   }
}
