/*
 * Caches the player's equipment and gems in dictionaries keyed by id. It turns them, together with
 * the user's item list held by DataSysUser, into per-category lists and into tooltip markup
 * strings. Server data enters through AddEquip, UpdateEquip and UpdateEquips and their gem
 * counterparts. The Get...List accessors only return what the last ReBuildBagList call produced,
 * so that method must run after the caches change. Item counts and lookups are not cached here:
 * each query scans DataSysUser's items again, while Update counts item timers down about once per
 * second.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using System.Runtime.Serialization.Formatters.Binary;
using com.zenmera.highlord;
using LittleEmpire2.Base.ResMgr;

namespace LittleEmpire2.GameLogic.DataSystem
{
    public class DataSysItem : DataSys
    {
        /// <summary>
        /// Seconds accumulated since the last one-second tick in Update; it is reset to 0 once it
        /// passes 1.
        /// </summary>
        float mUpdateTime = 0;
        /// <summary>
        /// Derived lists filled only by ReBuildBagList and stale until the next rebuild: inactive
        /// user items, all equips, four subsets of equips by config type, and all cached gems.
        /// </summary>
        List<UIGameItem> mItemList = new List<UIGameItem>();
        List<UIGameItem> mEquipList = new List<UIGameItem>();
        List<UIGameItem> mWeaponList = new List<UIGameItem>();
        List<UIGameItem> mHelmetList = new List<UIGameItem>();
        List<UIGameItem> mArmorList = new List<UIGameItem>();
        List<UIGameItem> mDecorationList = new List<UIGameItem>();
        List<UIGameItem> mGemList = new List<UIGameItem>();
        /// <summary>
        /// Equipment cache keyed by equip id; it is the source ReBuildBagList reads the equip lists
        /// from.
        /// </summary>
        Dictionary<long, PBViewEquip> mEquips = new Dictionary<long, PBViewEquip>();
        /// <summary>
        /// Gem cache keyed by gem id; being public, callers can change it directly without going
        /// through AddGem or RemoveGem.
        /// </summary>
        public Dictionary<long, PBViewGem> mGems = new Dictionary<long, PBViewGem>();
        public DataSysItem(int beLongToUserID)
            : base(beLongToUserID)
        {

        }

        /// <summary>
        /// Returns the list instance itself, so the next ReBuildBagList clears and refills the list
        /// a caller is holding.
        /// </summary>
        public List<UIGameItem> GetItemList()
        {
            return mItemList;
        }

        public List<UIGameItem> GetEquipList()
        {
            return mEquipList;
        }

        public List<UIGameItem> GetWeaponList()
        {
            return mWeaponList;
        }

        public List<UIGameItem> GetHelmetList()
        {
            return mHelmetList;
        }

        public List<UIGameItem> GetArmorList()
        {
            return mArmorList;
        }

        public List<UIGameItem> GetDecorationList()
        {
            return mDecorationList;
        }

        public List<UIGameItem> GetGemList()
        {
            return mGemList;
        }

        /// <summary>
        /// Clears all seven derived lists and refills them from mEquips, mGems and DataSysUser's
        /// items.
        /// </summary>
        public void ReBuildBagList()
        {
            mEquipList.Clear();
            mItemList.Clear();
            mWeaponList.Clear();
            mHelmetList.Clear();
            mArmorList.Clear();
            mDecorationList.Clear();
            mGemList.Clear();

            foreach (PBViewEquip equip in mEquips.Values)
            {
                // Every equip goes into mEquipList and, as a separate UIGameItem, into at most one
                // type list; equips with no config, or with a type other than 1 to 4, appear only
                // in mEquipList.
                mEquipList.Add(new UIGameItem(equip));
                PBEquipConf conf = App.Instance.configMgr.GetEquipConf(equip.gid);
                if (conf != null)
                {
                    // Type codes map here as 1 weapon, 2 armor, 3 helmet, 4 decoration.
                    if (conf.type == 1)
                    {
                        mWeaponList.Add(new UIGameItem(equip));
                    }
                    else if (conf.type == 3)
                    {
                        mHelmetList.Add(new UIGameItem(equip));
                    }
                    else if (conf.type == 2)
                    {
                        mArmorList.Add(new UIGameItem(equip));
                    }
                    else if (conf.type == 4)
                    {
                        mDecorationList.Add(new UIGameItem(equip));
                    }
                }
            }

            foreach (PBViewGem gem in mGems.Values)
            {
                mGemList.Add(new UIGameItem(gem));
            }

            // Requires the User data system to be a DataSysUser with its user loaded; otherwise
            // the as-cast gives null and the loop below throws.
            DataSysUser userData = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;

            foreach (PBViewItem item in userData.user.items)
            {
                // Only items with active == 0 are listed; active items are left out of mItemList.
                if (item.active == 0)
                {
                    mItemList.Add(new UIGameItem(item));
                }
            }
            // Sorting uses UIGameItem's own comparison; only items and equips are sorted, and the
            // type lists and gems keep dictionary enumeration order.
            mItemList.Sort();
            mEquipList.Sort();
        }

        /// <summary>
        /// Accumulates frame time and, on the frame the total exceeds one second, decrements
        /// leftTime on every item still above 0. For example, frames of 0.4 s give 0.4, 0.8, 1.2:
        /// the third frame decrements and the total restarts at 0, so the extra 0.2 is not carried
        /// over.
        /// </summary>
        public override void Update()
        {
            base.Update();

            mUpdateTime += App.Instance.Clock.ElapsedTimeFloat;

            DataSysUser user = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;

            foreach (PBViewItem item in user.user.items)
            {
                if (item.leftTime > 0)
                {
                    if (mUpdateTime > 1.0f)
                    {
                        item.leftTime--;
                    }
                }
            }

            // The reset comes after the loop so every item is tested against the same
            // over-one-second total in this frame.
            if (mUpdateTime > 1.0f)
            {
                mUpdateTime = 0;
            }
        }

        /// <summary>
        /// An equip whose id is already present is ignored, so the first copy wins; UpdateEquip
        /// replaces it instead.
        /// </summary>
        public void AddEquip(PBViewEquip pbViewEquip)
        {
            if (!mEquips.ContainsKey(pbViewEquip.id))
            {
                mEquips.Add(pbViewEquip.id, pbViewEquip);
            }
        }

        /// <summary>
        /// Replaces the stored object for an existing id, or adds it when the id is new.
        /// </summary>
        public void UpdateEquip(PBViewEquip pbViewEquip)
        {
            if (mEquips.ContainsKey(pbViewEquip.id))
            {
                mEquips[pbViewEquip.id] = pbViewEquip;
            }
            else
            {
                AddEquip(pbViewEquip);
            }
        }

        /// <summary>
        /// Unknown ids are ignored; the bag lists keep the equip until the next rebuild.
        /// </summary>
        public void RemoveEquip(long id)
        {
            if (mEquips.ContainsKey(id))
            {
                mEquips.Remove(id);
            }
        }

        public void RemoveEquip(PBViewEquip pbViewEquip)
        {
            if (mEquips.ContainsKey(pbViewEquip.id))
            {
                mEquips.Remove(pbViewEquip.id);
            }
        }

        /// <summary>
        /// Returns null rather than throwing for an unknown id.
        /// </summary>
        public PBViewEquip GetEquip(long id)
        {
            if (mEquips.ContainsKey(id))
            {
                return mEquips[id];
            }
            return null;
        }

        /// <summary>
        /// Exposes the dictionary itself; changes made through it bypass the add and update rules
        /// above.
        /// </summary>
        public Dictionary<long, PBViewEquip> GetEquipDic()
        {
            return mEquips;
        }

        /// <summary>
        /// Replaces the whole cache with the given list; for duplicate ids in the list the first
        /// occurrence stays, because AddEquip skips existing keys. The bag lists are not rebuilt
        /// here.
        /// </summary>
        public void UpdateEquips(List<PBViewEquip> pbViewEquipList)
        {
            mEquips.Clear();
            foreach (PBViewEquip equip in pbViewEquipList)
            {
                AddEquip(equip);
            }
        }

        /// <summary>
        /// Sums count over every user item with this fixed gid, since several stacks with the same
        /// gid can exist; 0 when none.
        /// </summary>
        public int GetCurHonorCount()
        {
            int count = 0;
            DataSysUser userData = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            foreach (PBViewItem item in userData.user.items)
            {
                if (item.gid == 50000001)
                {
                    count += item.count;
                }
            }
            return count;
        }

        /// <summary>
        /// Converts the enum to its int value and delegates to the int overload.
        /// </summary>
        public int GetItemCount(GlobalType itemID)
        {
            return GetItemCount((int)itemID);
        }

        /// <summary>
        /// Sums count across all stacks with this gid whatever their active flag; 0 when none.
        /// </summary>
        public int GetItemCount(int id)
        {
            int count = 0;
            DataSysUser userData = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            foreach (PBViewItem item in userData.user.items)
            {
                if (item.gid == id)
                {
                    count += item.count;
                }
            }
            return count;
        }

        /// <summary>
        /// Returns the instance id of the first stack with this gid, or -1 when none exists.
        /// </summary>
        public long GetItemId(int id)
        {
            DataSysUser userData = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            foreach (PBViewItem item in userData.user.items)
            {
                if (item.gid == id)
                {
                    return item.id;
                }
            }
            return -1;
        }

        /// <summary>
        /// Like GetItemCount but counts only stacks with active == 0, the same filter
        /// ReBuildBagList applies.
        /// </summary>
        public int GetUnUsedItemCount(int ID)
        {
            int count = 0;
            DataSysUser userData = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            foreach (PBViewItem item in userData.user.items)
            {
                if (item.gid == ID && item.active == 0)
                {
                    count += item.count;
                }
            }
            return count;
        }

        /// <summary>
        /// Returns the first user item with this fixed gid, or null when the user has none.
        /// </summary>
        public PBViewItem GetCurSkillFragment()
        {
            DataSysUser userData = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            foreach (PBViewItem item in userData.user.items)
            {
                if (item.gid == 50000002)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// The gem cache methods mirror the equip ones: AddGem keeps the first copy for an id,
        /// UpdateGem replaces or adds, RemoveGem ignores missing ids, and UpdateGems replaces the
        /// cache without rebuilding the bag lists.
        /// </summary>
        public void AddGem(PBViewGem pbViewGem)
        {
            if (!mGems.ContainsKey(pbViewGem.id))
            {
                mGems.Add(pbViewGem.id, pbViewGem);
            }
        }

        public PBViewGem GetGem(long id)
        {
            if (mGems.ContainsKey(id))
            {
                return mGems[id];
            }
            return null;
        }

        public void UpdateGem(PBViewGem pbViewGem)
        {
            if (mGems.ContainsKey(pbViewGem.id))
            {
                mGems[pbViewGem.id] = pbViewGem;
            }
            else
            {
                AddGem(pbViewGem);
            }
        }

        public void RemoveGem(long id)
        {
            if (mGems.ContainsKey(id))
            {
                mGems.Remove(id);
            }
        }

        public void RemoveGem(PBViewGem pbViewGem)
        {
            if (mGems.ContainsKey(pbViewGem.id))
            {
                mGems.Remove(pbViewGem.id);
            }
        }

        public void UpdateGems(List<PBViewGem> pbViewGemList)
        {
            mGems.Clear();
            foreach (PBViewGem gem in pbViewGemList)
            {
                AddGem(gem);
            }
        }

        /// <summary>
        /// Returns a fixed message for an unknown id instead of throwing; otherwise builds the same
        /// tooltip as the PBViewEquip overload.
        /// </summary>
        public string GetEquipTips(long id)
        {
            if (!mEquips.ContainsKey(id))
            {
                return "Not Found Equip";
            }
            PBViewEquip equip = mEquips[id];
            return GetEquipTips(equip);
        }

        /// <summary>
        /// Builds multi-line markup in which a bracketed hex code opens a styled span and [-]
        /// closes it. Requires a config for equip.gid; a null conf throws at the quality switch.
        /// </summary>
        public string GetEquipTips(PBViewEquip equip)
        {
            PBEquipConf conf = App.Instance.configMgr.GetEquipConf(equip.gid);
            // Quality 1 to 5 picks one of five codes; any other quality keeps the FFFFFF default.
            string qualityStr = "FFFFFF";
            switch (conf.quality)
            {
                case 1:
                    qualityStr = "FFFFFF";
                    break;
                case 2:
                    qualityStr = "4eff00";
                    break;
                case 3:
                    qualityStr = "1E90FF";
                    break;
                case 4:
                    qualityStr = "9400D3";
                    break;
                case 5:
                    qualityStr = "FF7F00";
                    break;
            }
            string equipTips = "[" + qualityStr + "]" + conf.name + "[-]\n";
            // Levels are shown starting at 1: a stored level of 0 prints as Level 1.
            equipTips += "[FF7F00]Level  " + (equip.level + 1) + "[-]\n";
            equipTips += "[8470FF]Type  ";
            if (conf.type == 1)
            {
                equipTips += "Weapon[-]\n";
            }
            else if (conf.type == 2)
            {
                equipTips += "Armor[-]\n";
            }
            else if (conf.type == 3)
            {
                equipTips += "Decorations[-]\n";
            }
            // The slot count line is left out when the config has no gem slots.
            if (conf.gemSlot != 0)
            {
                equipTips += "[4eff00]GemSlot [-] [FFFFFF]" + conf.gemSlot + "[-]\n";
            }
            // Each of the four slots is listed only when its gid is marked specified, is nonzero
            // and has a gem config; its level also prints starting at 1.
            if (equip.slot0GidSpecified && equip.slot0Gid != 0)
            {
                PBGemConf gemInfo = App.Instance.configMgr.GetGemConf(equip.slot0Gid);
                if (gemInfo != null)
                {
                    equipTips += "[8470FF]" + gemInfo.name + " [-][FF7F00]Lv." + (equip.slot0Level + 1) + "[-]\n";
                }
            }
            if (equip.slot1GidSpecified && equip.slot1Gid != 0)
            {
                PBGemConf gemInfo1 = App.Instance.configMgr.GetGemConf(equip.slot1Gid);
                if (gemInfo1 != null)
                {
                    equipTips += "[8470FF]" + gemInfo1.name + " [-][FF7F00]Lv." + (equip.slot1Level + 1) + "[-]\n";
                }
            }
            if (equip.slot2GidSpecified && equip.slot2Gid != 0)
            {
                PBGemConf gemInfo2 = App.Instance.configMgr.GetGemConf(equip.slot2Gid);
                if (gemInfo2 != null)
                {
                    equipTips += "[8470FF]" + gemInfo2.name + " [-][FF7F00]Lv." + (equip.slot2Level + 1) + "[-]\n";
                }
            }
            if (equip.slot3GidSpecified && equip.slot3Gid != 0)
            {
                PBGemConf gemInfo3 = App.Instance.configMgr.GetGemConf(equip.slot3Gid);
                if (gemInfo3 != null)
                {
                    equipTips += "[8470FF]" + gemInfo3.name + " [-][FF7F00]Lv." + (equip.slot3Level + 1) + "[-]\n";
                }
            }
            return equipTips;
        }

        /// <summary>
        /// Gem tooltip with name, level starting at 1 and description; a missing gem config throws
        /// here.
        /// </summary>
        public string GetGemTips(PBViewGem gem)
        {
            PBGemConf gemConf = App.Instance.configMgr.GetGemConf(gem.gid);
            string gemTips = "[FFFFFF]" + gemConf.name + "[-]\n";
            gemTips += "[FF7F00]Level  " + (gem.level + 1) + "[-]\n";
            gemTips += "[1C86EE]" + gemConf.description + "[-]";
            return gemTips;
        }

        /// <summary>
        /// Uses the count of the first sellPrice entry as the price, so the item config must have
        /// at least one sellPrice entry.
        /// </summary>
        public string GetItemTips(PBViewItem item)
        {
            PBItemConf conf = App.Instance.configMgr.GetItemConf(item.gid);
            string itemTips = "[FFFFFF]" + conf.name + "[-]\n";
            itemTips += "[FF7F00]UseLevel  " + conf.useLevel + "[-]\n";
            itemTips += "[4eff00]SellPrice [-] [FFFFFF]" + conf.sellPrice[0].count + "[-]\n";
            itemTips += "[1C86EE]" + conf.desc + "[-]";
            return itemTips;
        }

    }
}
