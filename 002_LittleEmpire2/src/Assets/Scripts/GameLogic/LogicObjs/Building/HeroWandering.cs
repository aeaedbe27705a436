/*
 * Sends the player's heroes out on timed wanders from one building and keeps track of which heroes
 * are out. OnEnable picks the starting building, copies every hero id from the warrior data, sets
 * the wander cap from the city level and starts a first wait of 4 to 10 seconds. Each Update
 * counts the wait down. When it runs out, a new 10 to 30 second wait starts and, if fewer heroes
 * than the cap are out, SendWander may create one more wandering hero. The "ArriveHome" handler,
 * registered while the component is enabled, frees that hero's slot and restarts the wait.
 */
using LittleEmpire2;
using System;
using System.Collections.Generic;
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.GameEvent;


namespace Assets.Scripts.GameLogic.LogicObjs.Building
{
    class HeroWandering : MonoBehaviour
    {
        private long curBuildingId;
        /// <summary>
        /// Cap on heroes out at once, set in OnEnable as cityLevel / 2 + 1 with integer division:
        /// level 1 gives 1 and level 4 gives 3.
        /// </summary>
        private int canWanderNum;
        private List<int> heroIDs = new List<int>();
        /// <summary>
        /// Ids of heroes currently out. An id is added when its hero is sent and removed on its
        /// ArriveHome event.
        /// </summary>
        private HashSet<int> wanderIDs = new HashSet<int>();

        private float waitTime;

        private void Update()
        {
            waitTime -= Time.deltaTime;
            if (waitTime < 0)
            {
                // The next wait is set before the send attempt, so a pick that sends nobody still
                // waits a full 10 to 30 seconds before the next try.
                WaitNext();
                if (wanderIDs.Count < canWanderNum)
                {
                    SendWander();
                }
            }
        }

        private void OnEnable()
        {
            App.Instance.EventMgr.RegisterHandler("ArriveHome", BackHome);

            var firstBuilding = App.Instance.LogicSceneMgr.GetFirstBuildingByType(10000014);
            // Wanderers start from the first building of that type, and its DataID is passed to
            // each hero created.
            curBuildingId = firstBuilding.DataID;

            heroIDs.Clear();

            DataSysWarrior dataSysWarrior = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
            Dictionary<long, PBViewHero> heros = dataSysWarrior.GetHeroDic();

            foreach (PBViewHero hero in heros.Values)
            {
                heroIDs.Add(hero.gid);
            }

            wanderIDs.Clear();

            DataSysUser user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            int cityLevel = user.user.cityLevel;
            
            canWanderNum = cityLevel / 2 + 1;

            waitTime = UnityEngine.Random.Range(4f, 10f);
        }

        private void OnDisable()
        {
            App.Instance.EventMgr.UnRegisterHandler("ArriveHome", BackHome);
        }

        private void WaitNext()
        {
            waitTime = UnityEngine.Random.Range(10f, 30f);
        }

        private void SendWander()
        {
            if (heroIDs.Count > wanderIDs.Count)
            {
                // The pick is uniform over all heroes, including those already out. Picking one
                // that is out sends nobody this round, with no retry.
                int randomIndex = UnityEngine.Random.Range(0, heroIDs.Count);
                int heroId = heroIDs[randomIndex];
                if (!wanderIDs.Contains(heroId))
                {
                    wanderIDs.Add(heroId);
                    LogicObjFactory.CreateWonderHero(SysUtil.CreateGUID(), heroId, curBuildingId);
                }
            }
        }

        private void BackHome(LittleEmpire2.GameLogic.GameEvent.Event ev)
        {
            ArriveHomeEvent evt = ev as ArriveHomeEvent;
            // Removes the id carried in the event's ObjType. HashSet.Remove ignores an id that is
            // not in the set.
            wanderIDs.Remove(evt.ObjType);
            // Resetting the wait here puts 10 to 30 seconds between any return and the next send.
            WaitNext();
        }
    }
}
