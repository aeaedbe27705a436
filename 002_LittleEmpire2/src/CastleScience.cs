/*
 * Shows a technology's name from its config and its level from the user data, one higher than the
 * stored value, so a stored 0 reads "Lv1".
 */
using UnityEngine;

using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;

using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2;

public class CastleScience : MonoBehaviour {

	public int ScienceId;

	public GameObject NameLabel;
	public GameObject LevelLabel;

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () {
		
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {
	
	}
	
	/// <summary>
	/// Unlike the other castle slots, this method stores no id, so ScienceId keeps its earlier
	/// value.
	/// </summary>
	void InitCastleScience(int scienceId)
	{
        PBTechConf tech = App.Instance.configMgr.GetTechConf(scienceId);

        UILabel label = NameLabel.GetComponent<UILabel>();
        label.text = tech.name;

        DataSysUser GameState = (App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser);

        label = LevelLabel.GetComponent<UILabel>();
        label.text = "Lv" + (GameState.GetTechProductLevel(scienceId) + 1);
    }

}
