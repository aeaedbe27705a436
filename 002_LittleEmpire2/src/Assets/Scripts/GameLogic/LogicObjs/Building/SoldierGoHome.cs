/*
 * Listens for harvest-soldier and soldier-go events and releases returning soldiers one at a time
 * for each building. Harvest events marked isBuilt are held in a list per object id until a
 * SoldierGo event for that id arrives. If that event's Flag is set, the held events are released;
 * either way the list is dropped. Other harvest events are released at once. Each release starts a
 * coroutine that waits while another coroutine holds the same building id, then creates one
 * soldier every 1.5 seconds.
 */
using LittleEmpire2;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.LogicObjs;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


// 同时返回的士兵分批放出
namespace Assets.Scripts.GameLogic.LogicObjs.Building
{
    class SoldierGoHome : MonoBehaviour
    {
        /// <summary>
        /// Harvest events held per ObjId until the matching SoldierGo event decides whether to
        /// release them.
        /// </summary>
        Dictionary<long, List<HarvestSoldierEvent>> batchingSoldiers = new Dictionary<long, List<HarvestSoldierEvent>>();
        /// <summary>
        /// Building ids whose release coroutine is running; a second coroutine for the same id
        /// waits until the id is removed.
        /// </summary>
        HashSet<long> delaying_buildingId = new HashSet<long>();

        public void OnEnable()
        {
            App.Instance.EventMgr.RegisterHandler("HarvestSoldier", HarvestSoldier);
            App.Instance.EventMgr.RegisterHandler("SoldierGo", SoldierGo);
        }

        public void OnDisable()
        {
            App.Instance.EventMgr.UnRegisterHandler("HarvestSoldier", HarvestSoldier);
            App.Instance.EventMgr.UnRegisterHandler("SoldierGo", SoldierGo);

            // Pending batches and building ids are discarded on disable, so a later enable starts
            // with no held soldiers.
            batchingSoldiers.Clear();
            delaying_buildingId.Clear();
        }

        void SoldierGo(LittleEmpire2.GameLogic.GameEvent.Event evt)
        {
            SoldierGoEvent e = (SoldierGoEvent)evt;
            if (e.Flag)
            {
                List<HarvestSoldierEvent> evs;
                batchingSoldiers.TryGetValue(e.ObjId, out evs);
                if (evs != null)
                {
                    foreach (HarvestSoldierEvent ev in evs)
                    {
                        Batch(ev);
                    }

                }
            }

            // Removal runs even when Flag is false, so a false flag discards the held events
            // without creating soldiers.
            batchingSoldiers.Remove(e.ObjId);
        }

        void HarvestSoldier(LittleEmpire2.GameLogic.GameEvent.Event evt)
        {
            HarvestSoldierEvent e = (HarvestSoldierEvent)evt;
            if (e.isBuilt)
            {
                if (batchingSoldiers.ContainsKey(e.ObjId))
                {
                    batchingSoldiers[e.ObjId].Add(e);
                }
                else
                {
                    batchingSoldiers[e.ObjId] = new List<HarvestSoldierEvent>(){e};
                }


                return;
            }

            Batch(e);
        }

        void Batch(HarvestSoldierEvent e)
        {
            int heroId = e.SoldierType;
            int count = e.Count;
            long buildingId = e.ObjId;

            int type;
            // Heroes and ordinary soldiers pick different building types, whose first building's
            // DataID is passed on to the created soldier.
            if (DataSysUser.IsHero(heroId))
            {
                type = 10000014;
            }
            else
            {
                type = 10000001;
            }

            StartCoroutine(DelayCoroutine(heroId, count, buildingId, type));
        }



        IEnumerator DelayCoroutine(int heroId, int count, long buildingId, int type)
        {
            // Polls once a frame, so coroutines for one building run one after another.
            while (delaying_buildingId.Contains(buildingId))
            {
                yield return null;
            }

            // 延迟几秒创建
            delaying_buildingId.Add(buildingId);
            // With count 3, soldiers appear at 0, 1.5 and 3.0 seconds, and the id is freed at 4.5
            // seconds, after the last wait.
            for (int i = 0; i < count; ++i)
            {
                CreateSoldier(heroId, buildingId, type);

                yield return new WaitForSeconds(1.5f);
            }
            delaying_buildingId.Remove(buildingId);
        }

        static void CreateSoldier(int heroId, long buildingId, int type)
        {
            // Takes the first scene building of the given type; its DataID goes to the factory
            // together with the returning building's id.
            LogicObj buliding = App.Instance.LogicSceneMgr.GetFirstBuildingByType(type);

            LogicObjFactory.CreateHarvestSoldier(SysUtil.CreateGUID(), heroId, buliding.DataID, buildingId);
        }
    }
}
