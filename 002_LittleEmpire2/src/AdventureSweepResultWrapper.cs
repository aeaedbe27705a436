/*
 * Lays out the results of an adventure sweep: one AdventureSweepRound per round, stacked downward
 * in a scroll view, then an optional grid of bonus rewards below them. SetData only stores the
 * response and starts a frame counter. Update builds the UI a few frames later, resets the scroll
 * position, and later resets it again and shows the player upgrade frame if it is flagged.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2.UnityEx;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.UI;
using com.zenmera.highlordserver.proto.rpc;
using com.zenmera.highlordserver.proto.view;

public class AdventureSweepResultWrapper : MonoBehaviour
{
    public AdventureSweepRound SweepRoundItem;
    public GameObject BonusRewardObj;
    public UIScrollView ScrollView;
    public UIGrid BonusRewardGrid;
    public AdventureSweepRewardItem RewardItem;

    /// <summary>
    /// Per-round results and extra rewards from the last response. Both are null until SetData
    /// runs, and RefreshUI reads both.
    /// </summary>
    List<PBInstanceSweepMessage.PBSweepReward> m_SweepResult;
    List<PBViewReward> m_BonuseReward;

    /// <summary>
    /// Frame countdown. A positive value counts down to the build. At 0 and below it keeps counting
    /// into the negatives, and the second step fires at exactly -24.
    /// </summary>
    int timer;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // After SetData sets 3, the UI is built on the third Update (2, 1, 0). The -24 step comes
        // 24 frames later. Before any SetData the timer starts at 0, so the else branch runs and
        // also reaches -24 after 24 frames.
        if (timer > 0)
        {
            timer--;
            if (timer == 0)
            {
                RefreshUI();
                ScrollView.ResetPosition();
            }
        }
        else
        {
            timer--;
            if (timer == -24)
            {
                ScrollView.ResetPosition();
                if (PlayerUpgradeFrame.instance.GetShowUpgradeFlag() == true)
                {
                    PlayerUpgradeFrame.instance.InitUI();
                }
            }
        }
    }

    void GenerateMockupItems(int num)
    {
        // Uses the same stacking as RefreshUI, but fills each round with GenerateMockupItems
        // instead of server data.
        float accY = 0;
        for (int i = 0; i < num; i++)
        {
            GameObject item = (GameObject)Instantiate(SweepRoundItem.gameObject);
            item.SetActive(true);
            AdventureSweepRound obj = item.GetComponent<AdventureSweepRound>();
            obj.GenerateMockupItems(i);
            obj.transform.parent = ScrollView.transform;
            obj.transform.ResetLocalTRS();
            obj.transform.localPosition = new Vector3(0, accY - 50, 0);
            accY -= obj.RoundHeight;
        }
        ScrollView.ResetPosition();
    }

    void RefreshUI()
    {
        // Removes only previous round objects, so BonusRewardObj and other scroll view children
        // stay.
        ScrollView.gameObject.RemoveChildrenWithComponent<AdventureSweepRound>();
        float accY = 0;
        // Each round starts 50 units below the running offset, which then drops by the round's
        // height. Heights 100 and 120 place rounds at -50 and -150, leaving the offset at -220.
        for (int i = 0; i < m_SweepResult.Count; i++)
        {
            GameObject item = (GameObject)Instantiate(SweepRoundItem.gameObject);
            item.SetActive(true);
            AdventureSweepRound obj = item.GetComponent<AdventureSweepRound>();
            obj.SetData(m_SweepResult[i], i + 1);
            obj.transform.parent = ScrollView.transform;
            obj.transform.ResetLocalTRS();
            obj.transform.localPosition = new Vector3(0, accY - 50, 0);
            accY -= obj.RoundHeight;
        }

        BonusRewardGrid.gameObject.RemoveAllChildren();
        if (m_BonuseReward.Count > 0)
        {
            BonusRewardObj.SetActive(true);
            // The bonus block uses the same rule, so in the example above it sits at -270.
            BonusRewardObj.transform.localPosition = new Vector3(0, accY - 50, 0);
            for (int i = 0; i < m_BonuseReward.Count; i++)
            {
                GameObject item = (GameObject)Instantiate(RewardItem.gameObject);
                item.SetActive(true);
                AdventureSweepRewardItem obj = item.GetComponent<AdventureSweepRewardItem>();
                obj.SetData(m_BonuseReward[i]);
                obj.transform.parent = BonusRewardGrid.transform;
                obj.transform.ResetLocalTRS();
            }
            BonusRewardGrid.repositionNow = true;
        }
        else
        {
            BonusRewardObj.SetActive(false);
        }
    }

    public void SetData(PBInstanceSweepMessage.PBResponse response)
    {
        m_SweepResult = response.result;
        m_BonuseReward = response.extraReward;

        // Defers the build to Update instead of building here.
        timer = 3;
    }
}
