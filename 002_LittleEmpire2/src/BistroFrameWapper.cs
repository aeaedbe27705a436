/*
 * Drives a tavern recruit panel for two tiers, config index 0 (small) and 1 (middle), reading
 * costs and daily limits from `App.Instance.configMgr`. StartCounting first fills the cost labels
 * via RefreshUI, then starts or stops a one-second repeating countdown for each tier. Each
 * countdown tick decrements the shared static timers in DataSysHeroRecruit directly and writes the
 * remaining time as hh:mm:ss. When a timer reaches zero, the tier's cost label is replaced with
 * the free-recruit text.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using UnityEngine;
using com.zenmera.highlordserver.proto.config;

public class BistroFrameWapper : MonoBehaviour
{
    private void Start()
    {
        
    }

    private void Update()
    {
    
    }
    
    public void RefreshCurrentRecruitIndex()
    {
    }
    /// <summary>
    /// Does nothing when MoneyLabel is not assigned in the inspector.
    /// </summary>
    private void SetUserMoney(int money)
    {
        if (null == MoneyLabel)
        {
            return;
        }
        UILabel lbl = MoneyLabel.GetComponent<UILabel>();
        lbl.text = money.ToString();
    }

    private void RefreshUI()
    {
        // The first-lottery marker is shown only while LotteryEliteCount is zero.
        FirstLottery.SetActive(DataSysHeroRecruit.LotteryEliteCount == 0 && true);
        PBTavernConf conf = App.Instance.configMgr.GetTavernConf(0);
        mojoSmall.text = conf.cost.count.ToString();
        // Tier 1 supplies both the single cost and the ten-recruit cost.
        conf = App.Instance.configMgr.GetTavernConf(1);
        mojoMiddle.text = conf.cost.count.ToString();
        mojoTen.text = conf.tenCost.count.ToString();
    }

    public GameObject MoneyLabel;
    public GameObject FirstLottery;
    
    
    public UILabel mojoSmall;
    public UILabel mojoMiddle;
    public UILabel mojoTen;
    public UILabel leftTimeSmall;
    public UILabel smallInfo;
    public UILabel middleInfo;
    
    public UILabel CurrnetRecruitText;
    public GameObject RecruitButton;
    public GameObject LeftNumberToGetHeroRoot;
    public UILabel LeftNumberToGetHero;
    
    /// <summary>
    /// Calls RefreshUI before starting the countdowns, because a tick that finds a timer at zero
    /// later overwrites the cost label with the free text.
    /// </summary>
    private void StartCounting()
    {
        RefreshUI();
        PBTavernConf conf = App.Instance.configMgr.GetTavernConf(0);
        // Once the daily count reaches the configured maximum, no countdown runs for that tier.
        if (DataSysHeroRecruit.DailyCustomCount >= conf.maxDailyCount)
        {
            StopCDSamllRecruit();
            smallInfo.text = string.Format(App.Instance.TextMgr.GetMutiText("text_293"));
        }
        else
        {
            StartCDSamllRecruit();
        }
        leftTimeSmall.text = string.Empty;
        
        conf = App.Instance.configMgr.GetTavernConf(1);
        if (DataSysHeroRecruit.DailyEliteCount >= conf.maxDailyCount)
        {
            StopCDMiddleRecruit();
            middleInfo.text = string.Format(App.Instance.TextMgr.GetMutiText("text_293"));
        }
        else
        {
            StartCDMiddleRecruit();
        }
    }

    private void StopCounting()
    {
        StopCDSamllRecruit();
        StopCDMiddleRecruit();
    }
    
    private void StopCDSamllRecruit()
    {
        CancelInvoke("MinusOneSecond_SmallRecruit");
    }
    private void StopCDMiddleRecruit()
    {
        CancelInvoke("MinusOneSecond_MiddleRecruit");
    }
    private void StartCDSamllRecruit()
    {
        // Cancelling first keeps a second call from stacking another repeating invoke, which would
        // decrement the timer twice per second.
        CancelInvoke("MinusOneSecond_SmallRecruit");
        InvokeRepeating("MinusOneSecond_SmallRecruit", .01f, 1f);
    }
    private void StartCDMiddleRecruit()
    {
        CancelInvoke("MinusOneSecond_MiddleRecruit");
        InvokeRepeating("MinusOneSecond_MiddleRecruit", .01f, 1f);
    }
    /// <summary>
    /// Decrements a static field rather than a local copy, so any other reader of
    /// NextCustomRewardTime sees the countdown progress.
    /// </summary>
    private void MinusOneSecond_SmallRecruit()
    {
        if (DataSysHeroRecruit.NextCustomRewardTime <= 0)
        {
            CancelInvoke("MinusOneSecond_SmallRecruit");
            
            PBTavernConf conf = App.Instance.configMgr.GetTavernConf(0);
            if (DataSysHeroRecruit.DailyCustomCount >= conf.maxDailyCount)
            {
                StopCDSamllRecruit();
                smallInfo.text = string.Format(App.Instance.TextMgr.GetMutiText("text_293"));
            }
            else
            {
                // For example, with a max of 5 and 3 used, this shows 2/5; a negative difference
                // is clamped to 0.
                int leftNumber = conf.maxDailyCount - DataSysHeroRecruit.DailyCustomCount;
                smallInfo.text = string.Format(App.Instance.TextMgr.GetMutiText("text_294")) + (leftNumber>0?leftNumber:0) + "/" + conf.maxDailyCount;
                mojoSmall.text = App.Instance.TextMgr.GetMutiText("Recruit_free");
            }
        }
        else
        {
            DataSysHeroRecruit.NextCustomRewardTime--;
            smallInfo.text = ParseTime((int)DataSysHeroRecruit.NextCustomRewardTime);
        }
    }
    
    /// <summary>
    /// Unlike the small tier, this does not check the daily limit when the timer expires.
    /// </summary>
    private void MinusOneSecond_MiddleRecruit()
    {
        if (DataSysHeroRecruit.NextEliteRewardTime <= 0)
        {
            CancelInvoke("MinusOneSecond_MiddleRecruit");
            
            middleInfo.text = string.Format(App.Instance.TextMgr.GetMutiText("text_295"), 1);
            
            mojoMiddle.text = App.Instance.TextMgr.GetMutiText("Recruit_free");
        }
        else
        {
            DataSysHeroRecruit.NextEliteRewardTime--;
            middleInfo.text = ParseTime((int)DataSysHeroRecruit.NextEliteRewardTime);
        }
    }

    /// <summary>
    /// For example, 3725 gives 5 seconds, 62 % 60 = 2 minutes and 1 hour, producing "01:02:05".
    /// </summary>
    private string ParseTime(int time)
    {
        int second = time % 60;
        int minute = time / 60 % 60;
        int hour = time / 3600 % 60;
        
        return hour.ToString("d2") + ":" + minute.ToString("d2") + ":" + second.ToString("d2");
    }
    
}
