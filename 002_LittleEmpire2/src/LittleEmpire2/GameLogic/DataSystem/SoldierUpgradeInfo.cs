/*
 * Plain data for one soldier-upgrade entry, with no methods, only public fields that other code
 * fills and reads, such as the soldier's level and successor level, the count needed, its UUID and
 * its timing values.
 */
using LittleEmpire2.Base.ResMgr;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using com.zenmera.highlordserver.proto.config;
namespace LittleEmpire2.GameLogic.DataSystem
{
    /// <summary>
    /// 士兵升级信息
    /// </summary>
    public class SoldierUpgradeInfo
    {
        public int mID;
        public int mLevel;
        public int mNextLevel;//后继等级
        public string mIconPath;
        public string mTips;
        public int mNum;
        public int mNeed;//将某等级的士兵升级所需的士兵数量
        public bool mCanUpgrade;
        public long mUUID;
        public long mTime;
        public long mEndTime;
        public int  mPreId; //记录此兵的前身
    }
}
