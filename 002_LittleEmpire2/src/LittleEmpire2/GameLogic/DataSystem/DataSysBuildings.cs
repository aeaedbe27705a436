/*
 * Keeps the client copy of the player's buildings as PBViewBuilding records and advances their
 * timers. Update counts whole seconds through Sync. An idle building of type 10000002 has them
 * added to timeLeft, and a busy building has them subtracted. In BuildingState the timers pause
 * and the clock resets. TransformBuilding copies a scene object's position into both lastRecord
 * and the view data, while UpdateBuilding and DelBuilding replace or remove records by key.
 */
using System.Collections.Generic;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.rpc;
using LittleEmpire2.GameLogic.GameState;
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;

namespace LittleEmpire2.GameLogic.DataSystem
{
    /// <summary>
    /// Position snapshot recorded by TransformBuilding, which sets only Key and Position.
    /// </summary>
    public class BuildingInfo
    {
        public float TakeDamage;
        public int Level;
        public Vector3 Position;
        public long Key;
        public int BuildingId;
        public int Type;
    }
    public class DataSysBuildings : DataSys
    {
        /// <summary>
        /// Time.time at which Sync last counted seconds; 0 makes the next Sync restart timing.
        /// </summary>
        float mLastTime = 0f;

        public List<PBViewBuilding> buildingList = new List<PBViewBuilding>();

        /// <summary>
        /// Buildings of the player being visited; ViewOtherState shows them as remote buildings.
        /// </summary>
        public List<PBViewBuilding> mThisBuildings = new List<PBViewBuilding>();

        public Dictionary<string, UnityEngine.Vector3> uiPositionMap = new Dictionary<string, UnityEngine.Vector3>();

        public List<LogicObj> buildingsToBox = new List<LogicObj>();

        public List<BuildingInfo> lastRecord = new List<BuildingInfo>();

        public DataSysBuildings(int sysId)
            : base(sysId)
        {
        }

        /// <summary>
        /// There is no break, so with duplicate keys the last match wins; returns null when no
        /// record has the key.
        /// </summary>
        public PBViewBuilding GetBuildingDataById(long id)
        {
            PBViewBuilding data = null ;
            foreach (PBViewBuilding viewBuilding in buildingList)
            {
                if (viewBuilding.key == id)
                {
                    data = viewBuilding;
                }
            }
            return data;
        }

        public void TransformBuilding(LogicObj building)
        {
            if (building == null)
            {
                return;
            }
            // b records whether an entry with this key already exists, so only a new key appends a
            // record.
            bool b = false;
            foreach (BuildingInfo item in lastRecord)
            {
                if (item.Key == building.DataID)
                {
                    item.Position = building.DisplayObject.transform.position;                    
                    b = true;
                }
            }
            if (!b)
            {
                BuildingInfo tmp = new BuildingInfo();
                tmp.Key = building.DataID;
                tmp.Position = building.DisplayObject.transform.position;                
                lastRecord.Add(tmp);
            }

            foreach (PBViewBuilding vo in buildingList)
            {
                if (vo.key == building.DataID)
                {
                    // The ground-plane position is stored as centerX from x and centerY from z.
                    vo.centerX = building.DisplayObject.transform.position.x;
                    vo.centerY = building.DisplayObject.transform.position.z;
                }
            }
        }

        /// <summary>
        /// Adds the building at most once, compared with ==, so repeated calls keep a single entry.
        /// </summary>
        public void BuildToBox(LogicObj building)
        {
            bool isContain = false;
            foreach (LogicObj item in buildingsToBox)
            {
                if (item == building)
                {
                    isContain = true;
                }
            }

            if (!isContain)
            {
                buildingsToBox.Add(building);
            } 
        }

        /// <summary>
        /// Replaces the stored record with the same key, or just appends when none exists, since
        /// Remove(null) does nothing. The new record always goes to the end of the list.
        /// </summary>
        public void UpdateBuilding(PBViewBuilding data)
        {
            PBViewBuilding del = null;
            foreach (PBViewBuilding viewBuilding in buildingList)
            {
                if (viewBuilding.key == data.key)
                {
                    del = viewBuilding;
                }
            }
            buildingList.Remove(del);
            buildingList.Add(data);
        }

        public void DelBuilding(PBViewBuilding data)
        {
            PBViewBuilding del = null;
            foreach (PBViewBuilding viewBuilding in buildingList)
            {
                if (viewBuilding.key == data.key)
                {
                    del = viewBuilding;
                }
            }
            buildingList.Remove(del);
        }

        public override void Update()
        {
            base.Update();
            // Resetting here makes the first Sync after leaving BuildingState return 0, so time
            // spent in that state is not applied to the timers.
            if (App.Instance.GameStateMgr.CurrentState is BuildingState)
            {
                mLastTime = 0;
                return;
            }
            
            int interval = Sync();            
            if (interval <= 0)
            {
                return;
            }
            // Status 0 is idle; building type 10000002 accumulates timeLeft instead. A busy
            // building that has reached zero is skipped.
            foreach (PBViewBuilding data in buildingList)
            {
                // A null entry ends the whole pass, so buildings after it miss this tick.
                if (data == null)
                {
                    return;
                }

                if (data.status == 0)
                {
                    //mine
                    if (data.type == 10000002)
                    {
                        data.timeLeft += interval;
                    }
                }
                else
                {
                    if (data.timeLeft <= 0)
                    {
                        continue;
                    }
                    data.timeLeft -= interval;
                }
            }
        }

        /// <summary>
        /// Returns whole seconds since the last count and advances mLastTime by that amount only,
        /// keeping the fraction. Example: mLastTime 10.0 and Time.time 12.7 give 2 and set
        /// mLastTime to 12.0; at 13.1 the next call gives 1.
        /// </summary>
        int Sync()
        {
            int tick = 0;
            if (mLastTime == 0)            
                mLastTime = Time.time;
            else
            {
                tick = (int)(Time.time - mLastTime);
                if (tick > 0)
                {
                    mLastTime += tick;
                }
            }

            return tick;
        }
    }
}
