/*
 * Fills the arena panel labels from the user data system. UpdateArenaFrame reads the player's name
 * and level and the arena attack count, defence count and rank, and it writes each value as text
 * into its label.
 */
using UnityEngine;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;

public class ArenaFrameWrapper : MonoBehaviour
{
    public GameObject Name;
    public GameObject Level;
    public GameObject Score;
    public GameObject Attack;
    public GameObject Defense;
    public GameObject Rank;

    public GameObject RankNo;
    public GameObject RankReward;


    // Use this for initialization
    void Start()
    {
	
	}
	
	// Update is called once per frame
    void Update()
    {
	
	}

    /// <summary>
    /// The user data is read fresh on every call, so the labels show the values current at that
    /// moment; data.user.arena is dereferenced with no null check.
    /// </summary>
    private void UpdateArenaFrame()
    {
        DataSysUser data = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        UILabel label = Name.GetComponent<UILabel>();
        label.text = data.user.userInfo.name;

        // A single label variable is reused for each field in turn.
        label = Level.GetComponent<UILabel>();
        label.text = data.user.level.ToString();

        label = Attack.GetComponent<UILabel>();
        label.text = data.user.arena.attackNum.ToString();

        label = Defense.GetComponent<UILabel>();
        label.text = data.user.arena.defenceNum.ToString();

        label = Rank.GetComponent<UILabel>();
        label.text = data.user.arena.rank.ToString();

        label = RankNo.GetComponent<UILabel>();
        label = RankReward.GetComponent<UILabel>();
    }
}
