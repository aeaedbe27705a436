/*
 * Keeps every registered DataSys in a dictionary keyed by TypeId, plus a separate list of the IDs
 * that have been activated. A system must be registered before Active can switch it on, because
 * Active ignores unknown IDs. Update then ticks only the active systems, in the order they were
 * activated. Shutdown deactivates the active systems first, then releases all registered ones, and
 * empties both collections.
 */
using System.Collections.Generic;
using System;
namespace LittleEmpire2.GameLogic.DataSystem
{
    /// <summary>
    /// DataSys管理器
    /// </summary>
    public class DataSysMgr
    {
        /// <summary>
        /// DataSys缓存
        /// </summary>
        private Dictionary<int, DataSys> mDataSysDic = new Dictionary<int, DataSys>();

        /// <summary>
        /// 激活过的DataSys
        /// </summary>
        private List<int> mActiveIdList = new List<int>();

        public DataSysMgr()
        { 
        }

        public void Start()
        {
        }

        /// <summary>
        /// 关闭数据系统管理器
        /// </summary>
        public void Shutdown()
        {
            foreach (int k in mActiveIdList)
            {
                // Deactivation runs first, so every active system is switched off before any
                // system is released.
                mDataSysDic[k].DeActive();
            }
            foreach (DataSys tempSys in mDataSysDic.Values)
            {
                tempSys.Release();
            }
            mActiveIdList.Clear();
            mDataSysDic.Clear();
        }

        /// <summary>
        /// 更新数据系统管理器
        /// </summary>
        public void Update()
        {
            foreach (int k in mActiveIdList)
            {
                mDataSysDic[k].Update();
            } 
        }

        public void Register(DataSys pInDataSys)
        {
            if (pInDataSys == null) return;
            // A second system with an already registered TypeId is ignored, and the first one
            // stays.
            if (!mDataSysDic.ContainsKey(pInDataSys.TypeId))
            {
                mDataSysDic.Add(pInDataSys.TypeId, pInDataSys);
            }
        }

        /// <summary>
        /// Removing a system here first deactivates it if it is active, so its ID also leaves the
        /// active list.
        /// </summary>
        public void UnRegister(int pInId)
        {
            if (mDataSysDic.ContainsKey(pInId))
            {
                DeActive(pInId);
                mDataSysDic.Remove(pInId);
            }
        }

        public bool IsRegister(int pInId)
        {
            return mDataSysDic.ContainsKey(pInId);
        }

        public DataSys GetDataSys(int pInId)
        {
            if (!mDataSysDic.ContainsKey(pInId))
            {
                // Returns null for an unknown ID instead of throwing.
                return null;
            }
            return mDataSysDic[pInId];
        }

        public void Active(int pInId)
        {
            // Repeated calls for an already active ID do nothing, so a system's Active runs once
            // per activation.
            if (mActiveIdList.Contains(pInId)) return;
            if (!mDataSysDic.ContainsKey(pInId)) return;
            mDataSysDic[pInId].Active();
            mActiveIdList.Add(pInId);
        }

        public void DeActive(int pInId)
        {
            // IDs that are not active are ignored, which lets UnRegister call this for any
            // registered system.
            if (!mActiveIdList.Contains(pInId)) return;
            mDataSysDic[pInId].DeActive();
            mActiveIdList.Remove(pInId);
        }

        public bool IsActive(int pInId)
        {
            return mActiveIdList.Contains(pInId);
        }
    }
}
