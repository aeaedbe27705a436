/*
 * Keeps the client's copy of the player's state (the user view plus an alliance view) in step with
 * server deltas. UpdateCreates appends new entries, UpdateUpdates replaces matching ones and
 * UpdateDeletes removes them. Each handler forwards the changes to the warrior, item, friends,
 * task or building data systems, sends named events, and then fires Change and rescans active
 * items for the war-avoid timer. The per-frame Update counts down power and stamina recovery and
 * adds one point at a time up to the cap for the player's level. The constructor reads local
 * sound, music and notify switches from a small binary file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;

using Object = UnityEngine.Object;

using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.GameEvent;
using VALRORIO;
using LittleEmpire2.Base;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.DataSystem
{
    /// <summary>
    /// Data system for the player's own state. The create, update and delete handlers are the usual
    /// way the user lists change, and each ends with TriggerChangeEvent followed by
    /// UpdateItemEffects.
    /// </summary>
    public class DataSysUser : DataSys
    {
        public bool musicOn = true; // 音乐
        public bool soundOn = true; // 音效
        public int lastSelectedId = -1;
        public int lastSelectedType = -1;

        /// <summary>
        /// The server's player view held on the client. The delta handlers edit its lists in place,
        /// and Update decrements its recovery counters every second.
        /// </summary>
        public PBViewUser user;
        public PBViewAlliance alliance;

        public List<PBViewReward> rewards;

        /// <summary>
        /// Each of these three holds the most recent delta of its kind. The matching handler stores
        /// it first, before touching any list.
        /// </summary>
        public PBViewCreate lastCreate; // last data
        public PBViewUpdate lastUpdate; // last data
        public PBViewDelete lastDelete; // last data

        public static string cachedName;

        /// <summary>
        /// Session token from the login reply; every later request carries it in its common
        /// request. Null until the first login.
        /// </summary>
        public static string Token;

        public bool stateFlag;
        public bool notifyOn;
        public bool syncFlag;
        public float recoverTimer;

        /// <summary>
        /// The city level before the last sync (-1 until the first one) and whether a sync raised
        /// it; the enlarge progress before the last sync.
        /// </summary>
        public int oldCityLevel = -1;
        public bool isCityLevelUp;
        public int oldCityEnlargeProgress;

        /// <summary>
        /// Seconds of war-avoid time left. Because it is static, it is shared by every instance.
        /// UpdateItemEffects sets it and ClearTempItemTimeData zeroes it.
        /// </summary>
        public static int warAvoidLeftTime;
        /// <summary>
        /// The moment warAvoidLeftTime was last known to be exact.
        /// UpdateItemEffectsCDTimesDependOnServerSyncTime measures elapsed time from here.
        /// </summary>
        public DateTime warAvoidSyncTime;

        /// <summary>
        /// Builds empty sub-objects so that readers of altar, army, userInfo, tavern, tech and the
        /// alliance parts find non-null objects before the first server data arrives. It then loads
        /// and applies the saved audio settings.
        /// </summary>
        public DataSysUser(int id)
            : base(id)
        {
            user = new PBViewUser();
            user.level = 0; // default
            // need block
            user.altar = new PBViewUserAltar();
            user.army = new PBViewArmy();
            user.userInfo = new PBViewUserSimple();
            user.tavern = new PBViewUserTavern();
            user.tech = new PBViewUserTech();

            alliance = new PBViewAlliance();
            alliance.allianceSimple = new PBViewAllianceSimple();
            alliance.tech = new PBViewUserTech();

            // Setting up the sound manager from disk here means audio preferences take effect as
            // soon as the system is created, not after login.
            LoadLocalSetting();
        }

        /// <summary>
        /// Set only through SetMaxPopulation, which also raises Change so listeners can refresh.
        /// </summary>
        private int maxPopulation;// max population

        /// <summary>
        /// Each of these classifiers uses integer division to keep the digits above the millions
        /// and compares them with a fixed code. For example, gid 10000123 / 1000000 = 10 passes
        /// IsBuilding, and 21004005 / 1000000 = 21 passes IsWarrior. The codes do not overlap, so
        /// at most one classifier returns true for a given gid.
        /// </summary>
        public static bool IsBuilding(int gid)
        {
            return 10 == gid / 1000000;
        }

        public static bool IsDecoration(int gid)
        {
            return 11 == gid / 1000000;
        }

        public static bool IsHero(int gid)
        {
            return 20 == gid / 1000000;
        }

        public static bool IsWarrior(int gid)
        {
            return 21 == gid / 1000000;
        }

        public static bool IsEquip(int gid)
        {
            return 30 == gid / 1000000;
        }

        public static bool IsArtifact(int gid)
        {
            return 31 == gid / 1000000;
        }

        public static bool IsArtifactFragment(int gid)
        {
            return 32 == gid / 1000000;
        }

        public static bool IsEquipFragment(int gid)
        {
            return 33 == gid / 1000000;
        }

        public static bool IsSkill(int gid)
        {
            return 40 == gid / 1000000;
        }

        public static bool IsItem(int gid)
        {
            return 50 == gid / 1000000;
        }

        public static bool IsSoul(int gid)
        {
            return 28 == gid / 1000000;
        }

        public static bool IsGem(int gid)
        {
            return 55 == gid / 1000000;
        }

        /// <summary>
        /// Enum.Parse throws ArgumentException when typeName is not a member name of AbilityType,
        /// so callers must pass an exact name. Only violenceScale gives true.
        /// </summary>
        public static bool IsAbilityTypePercentageShow(string typeName)
        {
            AbilityType type = (AbilityType)Enum.Parse(typeof(AbilityType), typeName);
            if (type == AbilityType.violenceScale)
                return true;
            return false;
        }

        /// <summary>
        /// Zeroes the war-avoid countdown. UpdateItemEffects calls this first, so with no
        /// qualifying active item the countdown stays at 0.
        /// </summary>
        public void ClearTempItemTimeData()
        {
            warAvoidLeftTime = 0;
        }

        /// <summary>
        /// Subtracts the whole seconds passed since warAvoidSyncTime. It then moves
        /// warAvoidSyncTime forward by that same amount, so the next call counts only the time
        /// since this one and no span is subtracted twice. The result never drops below 0.
        /// </summary>
        public void UpdateItemEffectsCDTimesDependOnServerSyncTime()
        {
            int passed = SysUtil.GetPassedSeconds(warAvoidSyncTime);
            warAvoidLeftTime -= passed;
            warAvoidSyncTime = warAvoidSyncTime.AddSeconds(passed);
            if (warAvoidLeftTime < 0)
                warAvoidLeftTime = 0;
        }

        /// <summary>
        /// Rebuilds the war-avoid countdown from scratch. It skips inactive items, logs items
        /// without a config, and takes leftTime from active items whose config type is 8. If
        /// several such items are active, the last one in user.items sets the value, and an event
        /// is sent for each one found.
        /// </summary>
        public void UpdateItemEffects()
        {
            ClearTempItemTimeData();
            foreach (PBViewItem item in user.items)
            {
                if (item.active == 0)
                    continue;

                PBItemConf conf = App.Instance.configMgr.GetItemConf(item.gid);
                if (conf == null)
                {
                    Logger.LogError("item no conf:" + item.gid);
                }
                else if (conf.type == 8)
                {
                    // Records when leftTime was valid, so later calls to the sync-time method can
                    // age it correctly.
                    warAvoidSyncTime = DateTime.Now;
                    warAvoidLeftTime = item.leftTime;
                    App.Instance.EventMgr.SendEvent(new NorGameEvent("WarAvoidItemUpdate"));
                }
            }
        }

        public void SetMaxPopulation(int population)
        {
            maxPopulation = population;
            TriggerChangeEvent();
        }

        public int GetMaxPopulation()
        {
            return maxPopulation;
        }

        /// <summary>
        /// Returns the count of the first soul fragment entry with this gid, or 0 when the player
        /// has none.
        /// </summary>
        public int GetSoulNumber(int gid)
        {
            foreach (PBViewSoulFragment soul in user.soulFragments)
            {
                if (soul.gid == gid)
                    return soul.count;
            }
            return 0;
        }

        /// <summary>
        /// The settings file holds three booleans read in a fixed order: music, sound, notify. Any
        /// writer must use the same order. When the file is missing, the field defaults remain:
        /// music and sound on, notify off.
        /// </summary>
        public void LoadLocalSetting()
        {
            string path = BundleMgr.m_strLocalBundlePath + "record/Setting";
            if (File.Exists(path))
            {
                FileStream stream = new FileStream(path, FileMode.Open);
                BinaryReader reader = new BinaryReader(stream);
                musicOn = reader.ReadBoolean();
                soundOn = reader.ReadBoolean();
                notifyOn = reader.ReadBoolean();
                // Closes the reader before the stream. The reads above have no try/finally, so a
                // short file throws EndOfStreamException before either close runs.
                reader.Close();
                stream.Close();
            }
            // SetSound and SetMusic both write SoundMgr.Enable, so after this pair the manager's
            // flag follows musicOn. soundOn controls only the UI sound volume.
            SetSound(soundOn);
            SetMusic(musicOn);
        }

        /// <summary>
        /// Sets the UI toolkit's global sound volume to full or silent, in addition to the sound
        /// manager flag.
        /// </summary>
        private void SetSound(bool on)
        {
            App.Instance.SoundMgr.Enable = on;
            if (on)
                NGUITools.soundVolume = 1f;
            else
                NGUITools.soundVolume = 0f;
        }

        private void SetMusic(bool on)
        {
            App.Instance.SoundMgr.Enable = on;
        }

        public override void Release()
        {
        }

        /// <summary>
        /// Appends every new entry from a create delta to the matching user list. Note that
        /// create.artfacts goes to artifacts and create.fragments goes to heroArtFragments. Heroes
        /// and souls are then mirrored into the warrior system, and equips and gems into the item
        /// system. No duplicate check is made, so an id already present ends up in the list twice.
        /// </summary>
        public void UpdateCreates(PBViewCreate create)
        {
            lastCreate = create;
            Logger.Log("UpdateCreates: ****************");

            user.buildings.AddRange(create.buildings);
            user.heroes.AddRange(create.heroes);
            user.soulFragments.AddRange(create.soulFragments);
            user.equips.AddRange(create.equips);
            user.gem.AddRange(create.gems);
            user.items.AddRange(create.items);
            user.artifacts.AddRange(create.artfacts);
            user.heroArtFragments.AddRange(create.fragments);
            user.equipFragments.AddRange(create.equipFragments);
            user.buyRecord.AddRange(create.buyRecords);

            DataSysWarrior warriorSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
            foreach (PBViewHero hero in create.heroes)
            {
                warriorSys.AddHero(hero);
            }
            foreach (PBViewSoulFragment soul in create.soulFragments)
            {
                warriorSys.AddSoul(soul);
            }

            DataSysItem itemSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
            foreach (PBViewEquip equip in create.equips)
            {
                itemSys.AddEquip(equip);
            }
            foreach (PBViewGem gem in create.gems)
            {
                itemSys.AddGem(gem);
            }

            // The building-create event is sent only while the building state is current. In other
            // states new buildings land in user.buildings without any event.
            if (create.buildings.Count != 0 && App.Instance.GameStateMgr.CurrentState is BuildingState)
            {
                App.Instance.EventMgr.SendEvent(new NorGameEvent("UserBuildingCreate"));
                Logger.Log("BuildingCreateBuildingCreateBuildingCreateBuildingCreateBuildingCreate");
            }
            if (create.heroes.Count != 0)
                App.Instance.EventMgr.SendEvent(new NorGameEvent("UserHeroCreate"));
            if (create.soulFragments.Count != 0)
                App.Instance.EventMgr.SendEvent(new NorGameEvent("UserSoulCreate"));
            if (create.equips.Count != 0)
                App.Instance.EventMgr.SendEvent(new NorGameEvent("UserEquipCreate"));
            if (create.gems.Count != 0)
                App.Instance.EventMgr.SendEvent(new NorGameEvent("UserGemCreate"));

            // Friends and invites are keyed by user id in the friends system.
            if (create.friends.Count != 0)
            {
                DataSysFriends friendSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Friends) as DataSysFriends;
                foreach (PBViewUserSimple friend in create.friends)
                {
                    FriendInfo info = new FriendInfo();
                    info.User = friend;
                    friendSys.Friends.Add(info.User.id, info);
                }
            }
            if (create.invites.Count != 0)
            {
                DataSysFriends friendSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Friends) as DataSysFriends;
                foreach (PBViewUserSimple invite in create.invites)
                {
                    InviteUserInfo info = new InviteUserInfo();
                    info.User = invite;
                    friendSys.InviteUsers.Add(info.User.id, info);
                }
            }
            // New main tasks are wrapped as TaskInfo with type 1 and keyed by taskGid widened to
            // long. UpdateUpdates and UpdateDeletes look them up with the same key.
            if (create.tasks.Count != 0)
            {
                DataSysTaskList taskSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.TaskList) as DataSysTaskList;
                foreach (PBViewUserTask task in create.tasks)
                {
                    TaskInfo info = new TaskInfo();
                    info.mainTask = task;
                    info.type = 1;
                    taskSys.mainTaskList.Add((long)task.taskGid, info);
                }
            }

            TriggerChangeEvent();
            UpdateItemEffects();
        }

        /// <summary>
        /// Applies an update delta by matching each incoming entry to an existing one. Artifacts
        /// and fragments are matched by id, buildings by key, souls by gid, and the rest by id.
        /// Incoming entries with no local match are ignored rather than added.
        /// </summary>
        public void UpdateUpdates(PBViewUpdate update)
        {
            lastUpdate = update;
            DataSysWarrior warriorSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
            DataSysItem itemSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;

            if (update.artfacts.Count > 0)
            {
                foreach (PBViewHeroArtifact artifact in update.artfacts)
                {
                    PBViewHeroArtifact current = artifact;
                    Logger.Log("DataSysUser: Received artifact data update w/ID: " + current.id);
                    // Artifacts, artifact fragments and equip fragments are replaced in their
                    // existing slot, so list order is kept. The other lists below use
                    // remove-then-add, which moves each updated entry to the end.
                    int index = user.artifacts.FindIndex(r => r.id == current.id);
                    if (index != -1)
                        user.artifacts[index] = current;
                }
                TriggerArtifactChangeEvent();
            }

            foreach (PBViewUserBuyRecord record in update.buyRecords)
            {
                foreach (PBViewUserBuyRecord old in user.buyRecord)
                {
                    if (old.gid == record.gid)
                    {
                        user.buyRecord.Remove(old);
                        user.buyRecord.Add(record);
                        // Breaking right after Remove and Add is what keeps this loop valid.
                        // Continuing a foreach over a List after changing it throws
                        // InvalidOperationException. The same pattern holds for every nested loop
                        // in the update and delete handlers.
                        break;
                    }
                }
            }

            foreach (PBViewArtifactFragment fragment in update.fragments)
            {
                PBViewArtifactFragment current = fragment;
                int index = user.heroArtFragments.FindIndex(r => r.id == current.id);
                if (index != -1)
                    user.heroArtFragments[index] = current;
            }

            foreach (PBViewEquipFragment fragment in update.equipFragments)
            {
                PBViewEquipFragment current = fragment;
                int index = user.equipFragments.FindIndex(r => r.id == current.id);
                if (index != -1)
                    user.equipFragments[index] = current;
            }

            // Buildings are matched by key, not by id.
            foreach (PBViewBuilding building in update.buildings)
            {
                foreach (PBViewBuilding old in user.buildings)
                {
                    if (old.key == building.key)
                    {
                        user.buildings.Remove(old);
                        user.buildings.Add(building);
                        break;
                    }
                }
            }

            foreach (PBViewHero hero in update.heroes)
            {
                foreach (PBViewHero old in user.heroes)
                {
                    if (old.id == hero.id)
                    {
                        user.heroes.Remove(old);
                        user.heroes.Add(hero);
                        warriorSys.UpdateHero(hero);
                        break;
                    }
                }
            }

            // Soul fragments are matched by gid, so a player holds at most one entry per soul
            // type.
            foreach (PBViewSoulFragment soul in update.soulFragments)
            {
                foreach (PBViewSoulFragment old in user.soulFragments)
                {
                    if (old.gid == soul.gid)
                    {
                        user.soulFragments.Remove(old);
                        user.soulFragments.Add(soul);
                        warriorSys.UpdateSoul(soul);
                        break;
                    }
                }
            }

            foreach (PBViewEquip equip in update.equips)
            {
                foreach (PBViewEquip old in user.equips)
                {
                    if (old.id == equip.id)
                    {
                        user.equips.Remove(old);
                        user.equips.Add(equip);
                        itemSys.UpdateEquip(equip);
                        Logger.Log("update equip: " + equip.id);
                        break;
                    }
                }
            }

            foreach (PBViewGem gem in update.gems)
            {
                foreach (PBViewGem old in user.gem)
                {
                    if (old.id == gem.id)
                    {
                        user.gem.Remove(old);
                        user.gem.Add(gem);
                        itemSys.UpdateGem(gem);
                        Logger.Log("UpdateGem : " + gem.id);
                        break;
                    }
                }
            }

            foreach (PBViewItem item in update.items)
            {
                foreach (PBViewItem old in user.items)
                {
                    if (old.id == item.id)
                    {
                        user.items.Remove(old);
                        user.items.Add(item);
                        Logger.Log("UpdateItem : " + item.id);
                        break;
                    }
                }
            }

            // For each soldier type in the delta, swaps the local entry and passes the whole army
            // to the warrior system again.
            foreach (PBViewArmy.PBViewArmySoldierLevel soldier in update.soldierLevel)
            {
                foreach (PBViewArmy.PBViewArmySoldierLevel old in user.army.soldierLevel)
                {
                    if (soldier.type == old.type)
                    {
                        user.army.soldierLevel.Remove(old);
                        user.army.soldierLevel.Add(soldier);
                        DataSysWarrior armySys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
                        armySys.SetArmy(user.army);
                        break;
                    }
                }
            }

            // Any non-empty soldierLevel list then replaces the whole local list. Types missing
            // from the delta are dropped, and the warrior system receives the army once more.
            if (update.soldierLevel != null && update.soldierLevel.Count > 0)
            {
                user.army.soldierLevel.Clear();
                user.army.soldierLevel.AddRange(update.soldierLevel);
                DataSysWarrior armySys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
                armySys.SetArmy(user.army);
            }

            // Only tasks already tracked are updated. Main and daily tasks each use their own
            // dictionary, keyed by taskGid as long.
            if (update.tasks.Count != 0)
            {
                DataSysTaskList taskSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.TaskList) as DataSysTaskList;
                foreach (PBViewUserTask task in update.tasks)
                {
                    if (taskSys.mainTaskList.ContainsKey((long)task.taskGid))
                        taskSys.mainTaskList[(long)task.taskGid].mainTask = task;
                }
            }

            if (update.dailytasks.Count != 0)
            {
                DataSysTaskList taskSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.TaskList) as DataSysTaskList;
                foreach (PBViewUserDailyTask task in update.dailytasks)
                {
                    if (taskSys.dailyTaskList.ContainsKey((long)task.taskGid))
                        taskSys.dailyTaskList[(long)task.taskGid].dailyTask = task;
                }
            }

            // In the building state a single event lets the listeners reread user.buildings.
            // Otherwise each changed building is pushed straight into the buildings data system.
            if (update.buildings.Count != 0)
            {
                if (App.Instance.GameStateMgr.CurrentState is BuildingState)
                {
                    App.Instance.EventMgr.SendEvent(new NorGameEvent("UserBuildingUpdate"));
                }
                else
                {
                    DataSysBuildings buildingSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Buildings) as DataSysBuildings;
                    foreach (PBViewBuilding building in update.buildings)
                    {
                        buildingSys.UpdateBuilding(building);
                    }
                }
            }

            if (update.heroes.Count != 0)
                App.Instance.EventMgr.SendEvent(new NorGameEvent("UserHeroUpdate"));
            if (update.soulFragments.Count != 0)
                App.Instance.EventMgr.SendEvent(new NorGameEvent("UserSoulUpdate"));
            if (update.equips.Count != 0)
                App.Instance.EventMgr.SendEvent(new NorGameEvent("UserEquipUpdate"));
            if (update.gems.Count != 0)
                App.Instance.EventMgr.SendEvent(new NorGameEvent("UserGemUpdate"));
            if (update.items.Count != 0)
                App.Instance.EventMgr.SendEvent(new NorGameEvent("UserItemUpdate"));

            // Change fires after all lists and the other systems are consistent. UpdateItemEffects
            // then picks up any item whose active flag changed.
            TriggerChangeEvent();
            UpdateItemEffects();
        }

        /// <summary>
        /// Removes entries named by a delete delta. Artifacts and fragments use RemoveAll, which
        /// drops every entry with the id. Other lists remove only the first match. Heroes, souls,
        /// equips and gems pass the local instance to the other system, so it receives the object
        /// it was given at creation.
        /// </summary>
        public void UpdateDeletes(PBViewDelete delete)
        {
            lastDelete = delete;
            Logger.Log("UpdateDeletes: ****************");
            DataSysWarrior warriorSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
            DataSysItem itemSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;

            if (delete.artfacts.Count > 0)
            {
                Logger.Log("Artifact to delete: " + string.Join(", ", delete.artfacts.Select(r => r.id.ToString()).ToArray()));
                delete.artfacts.ForEach(artifact =>
                {
                    user.artifacts.RemoveAll(r => r.id == artifact.id);
                });
                TriggerArtifactChangeEvent();
            }

            if (delete.equipFragments.Count > 0)
            {
                delete.equipFragments.ForEach(fragment =>
                {
                    user.equipFragments.RemoveAll(r => r.id == fragment.id);
                });
            }

            if (delete.fragments.Count > 0)
            {
                delete.fragments.ForEach(fragment =>
                {
                    user.heroArtFragments.RemoveAll(r => r.id == fragment.id);
                });
            }

            // Buildings are again matched by key, so a delete entry needs only its key set.
            foreach (PBViewBuilding building in delete.buildings)
            {
                foreach (PBViewBuilding old in user.buildings)
                {
                    if (old.key == building.key)
                    {
                        user.buildings.Remove(old);
                        break;
                    }
                }
            }

            foreach (PBViewHero hero in delete.heroes)
            {
                foreach (PBViewHero old in user.heroes)
                {
                    if (old.id == hero.id)
                    {
                        user.heroes.Remove(old);
                        warriorSys.RemoveHero(old);
                        break;
                    }
                }
            }

            foreach (PBViewSoulFragment soul in delete.soulFragments)
            {
                foreach (PBViewSoulFragment old in user.soulFragments)
                {
                    if (old.gid == soul.gid)
                    {
                        user.soulFragments.Remove(old);
                        warriorSys.RemoveSoul(old);
                        break;
                    }
                }
            }

            foreach (PBViewEquip equip in delete.equips)
            {
                foreach (PBViewEquip old in user.equips)
                {
                    if (old.id == equip.id)
                    {
                        user.equips.Remove(old);
                        itemSys.RemoveEquip(old);
                        break;
                    }
                }
            }

            foreach (PBViewGem gem in delete.gems)
            {
                foreach (PBViewGem old in user.gem)
                {
                    if (old.id == gem.id)
                    {
                        user.gem.Remove(old);
                        itemSys.RemoveGem(old);
                        break;
                    }
                }
            }

            foreach (PBViewItem item in delete.items)
            {
                foreach (PBViewItem old in user.items)
                {
                    if (old.id == item.id)
                    {
                        user.items.Remove(old);
                        break;
                    }
                }
            }

            if (delete.buildings.Count != 0 && App.Instance.GameStateMgr.CurrentState is BuildingState)
            {
                App.Instance.EventMgr.SendEvent(new NorGameEvent("UserBuildingDelete"));
                Logger.Log("UserBuildingDeleteUserBuildingDeleteUserBuildingDeleteUserBuildingDelete");
            }
            if (delete.heroes.Count != 0)
                App.Instance.EventMgr.SendEvent(new NorGameEvent("UserHeroDelete"));
            if (delete.soulFragments.Count != 0)
                App.Instance.EventMgr.SendEvent(new NorGameEvent("UserSoulDelete"));
            if (delete.equips.Count != 0)
                App.Instance.EventMgr.SendEvent(new NorGameEvent("UserEquipDelete"));
            if (delete.gems.Count != 0)
                App.Instance.EventMgr.SendEvent(new NorGameEvent("UserGemDelete"));
            if (delete.items.Count != 0)
                App.Instance.EventMgr.SendEvent(new NorGameEvent("UserItemDelete"));

            if (delete.friends.Count != 0)
            {
                DataSysFriends friendSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Friends) as DataSysFriends;
                // Friends and invites are deleted by plain id values, unlike the object entries
                // above.
                foreach (long friendId in delete.friends)
                {
                    friendSys.Friends.Remove(friendId);
                }
            }
            if (delete.invites.Count != 0)
            {
                DataSysFriends friendSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.Friends) as DataSysFriends;
                foreach (long inviteId in delete.invites)
                {
                    friendSys.InviteUsers.Remove(inviteId);
                }
            }
            // Each deleted main task is removed from tracking and pushed onto the batch stack, and
            // one task-complete frame is opened. Pop returns the last task in the delta: for
            // deleted tasks A, B, C, the frame shows C, while A and B stay on the stack for other
            // code.
            if (delete.tasks.Count != 0)
            {
                DataSysTaskList taskSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.TaskList) as DataSysTaskList;
                taskSys.batchMainTaskStack.Clear();
                foreach (PBViewUserTask task in delete.tasks)
                {
                    taskSys.mainTaskList.Remove((long)task.taskGid);
                    taskSys.batchMainTaskStack.Push(task);
                }
                TaskCompleteFrame frame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.TaskComplete) as TaskCompleteFrame;
                PBViewUserTask completed = taskSys.batchMainTaskStack.Pop();
                frame.TaskGid = (int)completed.taskGid;
                App.Instance.GUIFrameMgr.Active(GUIFrameID.TaskComplete);
                // After the task frame opens, the level-up frame rebuilds its UI when its show
                // flag is set.
                if (PlayerUpgradeFrame.instance.GetShowUpgradeFlag())
                    PlayerUpgradeFrame.instance.InitUI();
            }

            TriggerChangeEvent();
            UpdateItemEffects();
        }

        #region artifact and fragment
        /// <summary>
        /// Returns the first artifact with this instance id, or null.
        /// </summary>
        public PBViewHeroArtifact GetArtifactByID(long id)
        {
            return user.artifacts.Find(r => r.id == id);
        }

        /// <summary>
        /// The loop has no break, so when several entries share a type, the last one's level is
        /// returned. With no tech data or no matching type, the result is 0.
        /// </summary>
        public int GetTechProductLevel(int type)
        {
            int level = 0;
            if (user.tech == null) return level;
            foreach (PBViewUserTech.PBViewTechLevel tech in user.tech.techLevel)
            {
                if (tech.type == type)
                    level = tech.level;
            }
            return level;
        }

        /// <summary>
        /// True as soon as any tech entry of this type exists, whatever its level. False when tech
        /// data is absent.
        /// </summary>
        public bool HasLearnedTech(int type)
        {
            bool hasLearned = false;
            if (user.tech == null) return hasLearned;
            foreach (PBViewUserTech.PBViewTechLevel tech in user.tech.techLevel)
            {
                if (tech.type == type)
                    hasLearned = true;
            }
            return hasLearned;
        }

        /* Please note that this method will return only *one* item with the ID param, but the user may have multiple same items! */
        public PBViewItem GetItem(int gid)
        {
            PBViewItem item = null;
            foreach (PBViewItem it in user.items)
            {
                if (it.gid == gid)
                {
                    item = it;
                    break;
                }
            }

            return item;
        }

        /// <summary>
        /// Like GetItem, but skips items whose active flag is set. It returns the first inactive
        /// copy with this gid, or null.
        /// </summary>
        public PBViewItem GetUnUsedItem(int gid)
        {
            PBViewItem item = null;
            foreach (PBViewItem it in user.items)
            {
                if (it.gid == gid && it.active == 0)
                {
                    item = it;
                    break;
                }
            }

            return item;
        }

        /// <summary>
        /// Looks up a gem by instance id, not by gid. Returns null when the id is absent.
        /// </summary>
        public PBViewGem GetGem(long id)
        {
            PBViewGem gem = null;
            foreach (PBViewGem it in user.gem)
            {
                if (it.id == id)
                {
                    gem = it;
                    break;
                }
            }

            return gem;
        }

        /// <summary>
        /// Raised after every create, update or delete delta and after SetMaxPopulation. Listeners
        /// receive this system and read user directly.
        /// </summary>
        public event Action<DataSysUser> Change;

        public void TriggerChangeEvent()
        {
            if (Change != null)
                Change(this);
        }

        /// <summary>
        /// Raised only when a delta touches artifacts, and before Change fires for that delta.
        /// </summary>
        public event Action<DataSysUser> ArtifactChange;

        public void TriggerArtifactChangeEvent()
        {
            if (ArtifactChange != null)
            {
                ArtifactChange(this);
            }
        }

        /// <summary>
        /// Counts the artifact instances of one gid. Duplicates are separate entries, so the count
        /// can exceed 1.
        /// </summary>
        public int GetMyArtifactTotalNum(int gid)
        {
            return user.artifacts.Count(a => gid == a.gid);
        }

        /// <summary>
        /// Returns the first artifact fragment entry for this gid, or null.
        /// </summary>
        public PBViewArtifactFragment GetArtifactFragment(int gid)
        {
            foreach (PBViewArtifactFragment frag in user.heroArtFragments)
            {
                if (gid == frag.gid)
                    return frag;
            }
            return null;
        }

        #endregion

        /// <summary>
        /// Simulates natural recovery between server syncs. It does nothing in the login state or
        /// while the game config is not loaded.
        /// </summary>
        public override void Update()
        {
            base.Update();

            //玩家属性的自然恢复
            if (App.Instance.GameStateMgr.CurrentState is LoginState)
            {
                return;
            }
            if (App.Instance.configMgr != null && App.Instance.configMgr._gameConfig == null)
            {
                return;
            }

            // Accumulates frame time and acts once more than a second has built up. The whole
            // seconds are subtracted from both countdowns, and the remainder is discarded when the
            // timer resets. For example, 1.04 s subtracts 1.
            recoverTimer += App.Instance.Clock.ElapsedTimeFloat;
            if (recoverTimer > 1)
            {
                user.leftPowerRecoverTime -= (int)recoverTimer;
                user.leftStaminaRecoverTime -= (int)recoverTimer;

                // When the power countdown reaches zero, one point is added, but only if power is
                // below the level's energy cap. The countdown then restarts at powerRecoverTime.
                // At the cap the countdown stays at 0, so every tick rechecks. At most one point
                // is added per tick, however many seconds elapsed.
                if (user.leftPowerRecoverTime <= 0)
                {
                    user.leftPowerRecoverTime = 0;
                    int time = App.Instance.configMgr._gameConfig.globalConf.powerRecoverTime;
                    int maxv = App.Instance.configMgr.GetUserLevelConf(user.level).energy;
                    int account = user.power;

                    if (account < maxv)
                    {
                        user.leftPowerRecoverTime = time;
                        ++user.power;
                    }
                    else
                    {
                        user.leftPowerRecoverTime = 0;
                    }
                }

                // Stamina follows the same rule. It uses staminaRecoverTime and the stamina cap
                // for the player's level.
                if (user.leftStaminaRecoverTime <= 0)
                {
                    user.leftStaminaRecoverTime = 0;
                    int time = App.Instance.configMgr._gameConfig.globalConf.staminaRecoverTime;
                    int maxv = App.Instance.configMgr.GetUserLevelConf(user.level).stamina;
                    int account = user.stamina;

                    if (account < maxv)
                    {
                        user.leftStaminaRecoverTime = time;
                        ++user.stamina;
                    }
                    else
                    {
                        user.leftStaminaRecoverTime = 0;
                    }
                }

                recoverTimer = 0;
            }
        }

    }
}
