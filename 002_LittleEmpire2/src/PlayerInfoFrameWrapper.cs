/*
 * Shows the player's level, experience, two regenerating resources with their refill timers, and
 * profile details, all read from the user data system. Update recomputes the level and resource
 * labels every frame from the user record and the per-level config, so they follow the data
 * without explicit refresh calls. Two coroutines build query strings through AddFormParams: one
 * sends a request and logs the reply, and the other opens the customer-service page in the
 * external browser. SetPlayerInfo fills the icon, name, VIP and signature labels when it is
 * called.
 */
using LittleEmpire2;
using UnityEngine;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.DataSystem;

public class PlayerInfoFrameWrapper : MonoBehaviour
{
    public UILabel Lv;
    public UILabel Xp;
    public UISprite HeadIcon;
    public UILabel NickName;
    public UILabel Vip;
    public UILabel Sign;
    public UILabel Power;
    public UILabel NextPLeftTime;
    public UILabel AllPLeftTime;
    public UILabel Stamina;
    public UILabel NextStLeftTime;
    public UILabel AllStLeftTime;
    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
        LittleEmpire2.GameLogic.DataSystem.DataSysUser user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as LittleEmpire2.GameLogic.DataSystem.DataSysUser;
        float levelupXp = 0;

        // Levels are stored zero-based and shown plus one. The bar shows experience within the
        // current level: at level 0 it uses the level-0 threshold, and otherwise this level's
        // threshold minus the previous one, so 300 - 120 shows as xp/180.
        if (user.user.level == 0)
            levelupXp = App.Instance.configMgr.GetUserLevelConf(user.user.level).xp;
        else            
            levelupXp = App.Instance.configMgr.GetUserLevelConf(user.user.level).xp - App.Instance.configMgr.GetUserLevelConf(user.user.level - 1).xp;
        
        float xp = user.user.xp;

        Lv.text = (user.user.level + 1).ToString();
        Xp.text = xp.ToString() + "/" + levelupXp.ToString();


        // The Power label shows user stamina against the level's stamina cap, with the stamina
        // refill timers.
        int staminaRecoverTime = App.Instance.configMgr._gameConfig.globalConf.staminaRecoverTime;
        int stamina = App.Instance.configMgr.GetUserLevelConf(user.user.level).stamina;
        int functionValueStamina = user.user.stamina;

        Power.text = functionValueStamina.ToString() + "/" + stamina.ToString();
        // A negative countdown is clamped to zero in the shared user record itself, not only in
        // the display.
        if (user.user.leftStaminaRecoverTime <= 0) user.user.leftStaminaRecoverTime = 0;

        NextPLeftTime.text = LittleEmpire2.Base.Util.SysUtil.SecToStr(user.user.leftStaminaRecoverTime);

        // Full refill time is the wait for the next point plus one interval for each further
        // missing point, with the extra count floored at zero. For example, cap 50, have 47, next
        // in 30 s and an interval of 360 s gives 30 + 2 × 360 = 750 s.
        int leftStaminaNumm = stamina - functionValueStamina - 1;
        if (leftStaminaNumm < 0) leftStaminaNumm = 0;
        AllPLeftTime.text = LittleEmpire2.Base.Util.SysUtil.SecToStr(user.user.leftStaminaRecoverTime + leftStaminaNumm * staminaRecoverTime);

        // At or above the cap both timers read "0", replacing the times just set.
        if (functionValueStamina >= stamina)
        {
            NextPLeftTime.text = "0";
            AllPLeftTime.text = "0";
        }

        // The same locals are reused for power: the Stamina label shows user power against the
        // energy cap, timed by powerRecoverTime.
        staminaRecoverTime = App.Instance.configMgr._gameConfig.globalConf.powerRecoverTime;
        stamina = App.Instance.configMgr.GetUserLevelConf(user.user.level).energy;
        functionValueStamina = user.user.power;

        Stamina.text = functionValueStamina.ToString() + "/" + stamina.ToString();
        if (user.user.leftPowerRecoverTime <= 0) user.user.leftPowerRecoverTime = 0;

        NextStLeftTime.text = LittleEmpire2.Base.Util.SysUtil.SecToStr(user.user.leftPowerRecoverTime);

        leftStaminaNumm = stamina - functionValueStamina - 1;
        if (leftStaminaNumm < 0) leftStaminaNumm = 0;
        AllStLeftTime.text = LittleEmpire2.Base.Util.SysUtil.SecToStr(user.user.leftPowerRecoverTime + leftStaminaNumm * staminaRecoverTime);

        if (functionValueStamina >= stamina)
        {
            NextStLeftTime.text = "0";
            AllStLeftTime.text = "0";
        }
    }
    /// <summary>
    /// Builds the query from the escaped user name plus fixed parameters, waits for the WWW
    /// download, then logs the body decoded as UTF-8.
    /// </summary>
    IEnumerator HttpRequestAddItem()
    {
        LittleEmpire2.GameLogic.DataSystem.DataSysUser user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as LittleEmpire2.GameLogic.DataSystem.DataSysUser;
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("fm", "json");
        dic.Add("uname", System.Uri.EscapeUriString(user.user.userInfo.name));
        dic.Add("gid", "50000018");
        dic.Add("count", "1");

        string url = AddFormParams("http://203.0.113.10:9715/api2/testAddItem", dic);

        WWW www = new WWW(url);
        yield return www;

        Logger.Log("Text:\t\t\t\t" + Encoding.UTF8.GetString(www.bytes));
        yield return null;
    }

    /// <summary>
    /// Appends key=value&amp; for each pair and then drops the final character, so {fm:json,
    /// count:1} gives url?fm=json&amp;count=1, and with no pairs the '?' itself is dropped. Values
    /// are only stripped of spaces, not encoded, so callers escape free text first; a null value
    /// makes Replace throw.
    /// </summary>
    private string AddFormParams(string url, Dictionary<string, string> dicParams)
    {
        StringBuilder urlPost = new StringBuilder(url + "?");
        foreach (KeyValuePair<string, string> kv in dicParams)
        {
            urlPost.Append(kv.Key);
            urlPost.Append("=");
            string parse = kv.Value.Replace(" ", string.Empty);
            urlPost.Append(parse);
            urlPost.Append("&");
        }
        urlPost.Remove(urlPost.Length - 1, 1);
        return urlPost.ToString();
    }

    // 进入客服页面
    IEnumerator HttpRequestAdvise()
    {
        LittleEmpire2.GameLogic.DataSystem.DataSysUser user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as LittleEmpire2.GameLogic.DataSystem.DataSysUser;
        LittleEmpire2.GameLogic.DataSystem.DataSysLocalAccount localAccountDataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount) as LittleEmpire2.GameLogic.DataSystem.DataSysLocalAccount;
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("id", localAccountDataSys.GetLastLoginedAccountID().ToString());
        dic.Add("v", App.Instance.configMgr._gameConfig.version.ToString());
        dic.Add("na", System.Uri.EscapeUriString(user.user.userInfo.name));
        dic.Add("lan", 0.ToString());
        dic.Add("m", SystemInfo.deviceModel);
        dic.Add("server", localAccountDataSys.GetLastLoginServerID().ToString());
        dic.Add("r", SystemInfo.operatingSystem);
        
        // Nothing is awaited here: the URL is logged and then opened in the external browser.
        string url = AddFormParams(App.Instance.configMgr._gameConfig.globalConf.customerServiceUrl, dic);
        Logger.Log(url);
        Application.OpenURL(url);
        yield return null;
    }


    private void HandleAdvise()
    {
        StartCoroutine(HttpRequestAdvise());
    }

    private void SetPlayerInfo()
    {
        // A hero icon id takes its sprite name from that hero's config; any other id is looked up
        // as an avatar icon.
        LittleEmpire2.GameLogic.DataSystem.DataSysUser user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as LittleEmpire2.GameLogic.DataSystem.DataSysUser;

        //用头像Sprite方式
        if (((GlobalType)user.user.userInfo.icon).IsHero())
        {
            com.zenmera.highlordserver.proto.config.PBWarriorConf conf = App.Instance.configMgr.GetHeroConf(user.user.userInfo.icon);
            HeadIcon.spriteName = conf.icon;
        }
        else
        {
            HeadIcon.spriteName = App.Instance.configMgr.GetAvatarIconName(user.user.userInfo.icon);
        }

        NickName.text = user.user.userInfo.name;

        // Non-VIP players get an empty label; for VIP players the level is shown one-based.
        if (user.user.userInfo.vip)
        {
            Vip.text = "Vip   " + (user.user.userInfo.vipLevel + 1).ToString();
        }
        else
        {
            Vip.text = string.Empty;
        }

        Sign.text = user.user.userInfo.sign;
    }
}
