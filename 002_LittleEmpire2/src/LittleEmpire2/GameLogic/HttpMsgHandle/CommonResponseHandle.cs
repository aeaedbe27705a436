/*
 * Applies one server response to the client's local state: game configuration, created, updated
 * and deleted records, mail IDs, a notification dialog, the player's city snapshot, the server
 * address and alliance data. Handle checks each optional section and copies only what is present,
 * using the protobuf Specified flags, has-flags and null checks, so an absent field leaves the
 * local value as it was. Collections are replaced by clearing them and then adding the server's
 * items. Most values land on the shared user data system's user object and are then pushed into
 * other data systems such as buildings, warrior, item, friends, tasks, shop and battle list. Order
 * matters: the user change event fires only after the city fields are copied, and the arena
 * opponent list is rebuilt after that event.
 */
using System.Collections.Generic;
using System.Text;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.rpc;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Controller;

namespace LittleEmpire2.GameLogic.HttpMsgHandle
{
    /// <summary>
    /// Holds only static members; the single static field below is shared by every call to Handle.
    /// </summary>
    class CommonResponseHandle 
    {
        /// <summary>
        /// When false, the whole newbie guide part of the city sync is skipped; it starts as true.
        /// </summary>
        private static bool enableGuideSync = true;

        //--
        // public static handle
        //--
        public static void Handle(PBCommonResponse commonResponse)
        {
            // A null response returns at once and changes no local state.
            if (commonResponse == null)
            {
                return;
            }

            // A full configuration is loaded into the config manager first, then its version is
            // recorded and the same configuration is written to disk through the local account
            // data system.
            if (commonResponse.conf != null)
            {
                App.Instance.configMgr.InitGameConfig(commonResponse.conf);

                // The as-cast gives null if another type is registered under LocalAccount, and the
                // next line dereferences it, so that ID must map to DataSysLocalAccount.
                DataSysLocalAccount dataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount) as DataSysLocalAccount;
                dataSys.SetConfVersionID(commonResponse.conf.version);
                dataSys.SaveConfigureToDisk(commonResponse.conf);
            }

            // This user data system is fetched once and reused for the rest of Handle; it must be
            // registered whenever the response carries create, city, update, delete or alliance
            // data, since it is dereferenced without a check.
            DataSysUser dataSysUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            // Creates are applied before the city level, while updates and deletes are applied
            // after it, each list handed to the user data system as it arrived.
            if (commonResponse.create != null)
            {
                dataSysUser.UpdateCreates(commonResponse.create);
            }
            if (commonResponse.city != null)
            {
                var city = dataSysUser.user;
                var rCity = commonResponse.city;

                // The first level received while syncFlag is false is stored silently and sets the
                // flag, so the upgrade frame is not armed on the initial sync; every later level
                // sets the show-upgrade flag, even if it equals the current level. Example: first
                // response level 5 is stored with no flag; a later response with level 6 stores 6
                // and arms the frame.
                if (rCity.levelSpecified)
                {
                    var dsUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
                    if (!dsUser.syncFlag)
                    {
                        city.level = rCity.level;
                        dsUser.syncFlag = true;
                    }
                    else
                    {
                        city.level = rCity.level;
                        LittleEmpire2.GameLogic.UI.PlayerUpgradeFrame.instance.SetShowUpgradeFlag(true);
                    }
                }
            }

            if (commonResponse.update != null)
            {
                dataSysUser.UpdateUpdates(commonResponse.update);
            }
            if (commonResponse.delete != null)
            {
                dataSysUser.UpdateDeletes(commonResponse.delete);
            }

            // Mail IDs are handled after the record lists and before any notification dialog.
            TryParseMailIDs(commonResponse);

            // Only the first notification is shown as a dialog; any others in the list are
            // ignored.
            if (commonResponse.notifications != null && commonResponse.notifications.Count > 0)
            {
                var tips = commonResponse.notifications[0];
                UI.DescriptionDialogFrame.Instance.ShowDescriptionDialog(tips.content, tips.title);
            }

            //--
            // private sync
            //--
            if (commonResponse.city != null)
            {
                var city = dataSysUser.user;
                var rCity = commonResponse.city;

                // From here the rest of the city snapshot is copied, each field only when its
                // Specified flag, has-flag or null check passes.
                if (rCity.wallHpSpecified)
                {
                    city.wallHp = rCity.wallHp;
                }

                if (rCity.altar != null)
                {
                    if (rCity.altar.sacrificePointSpecified)
                        city.altar.sacrificePoint = rCity.altar.sacrificePoint;

                    // Both the has-flag and its value must be set, so a true flag with an empty
                    // list clears the local altar techs, while a missing flag keeps them.
                    if (rCity.altar.hasTechsSpecified && rCity.altar.hasTechs)
                    {
                        city.altar.techs.Clear();
                        city.altar.techs.AddRange(commonResponse.city.altar.techs);
                    }
                }

                if (rCity.tech != null)
                {
                    // Both tech level lists are replaced together, gated only by keySpecified and
                    // not by any flag of their own.
                    if (rCity.tech.keySpecified)
                    {
                        city.tech.techLevel.Clear();
                        city.tech.techLevel.AddRange(rCity.tech.techLevel);

                        city.tech.allianceTechLevel.Clear();
                        city.tech.allianceTechLevel.AddRange(rCity.tech.allianceTechLevel);
                    }
                }

                // Layout heroes are replaced only when the list object exists and hasLayoutHero is
                // true.
                if (rCity.layoutHeros != null && rCity.hasLayoutHero)
                {
                    city.layoutHeros.Clear();
                    city.layoutHeros.AddRange(rCity.layoutHeros);
                }

                // The arena object is taken by reference, and its reward countdown is copied into
                // the battle list data system so that screen shows the same remaining time.
                if (rCity.arena != null)
                {
                    city.arena = rCity.arena;

                    // update battle list countdown date
                    var DSBL = App.Instance.DataSysMgr.GetDataSys(DataSysID.BattleList) as DataSysBattleList;
                    DSBL.ArenaRewardLeftTime = rCity.arena.rewardLeftTime;
                }

                if (rCity.army != null)
                {
                    var src = rCity.army;

                    // The army key and its two lists are updated one by one, but the warrior data
                    // system then receives the whole army even when no sub-field was sent.
                    if (src.keySpecified)
                        city.army.key = src.key;

                    if (src.hasSoldierLevelSpecified && src.hasSoldierLevel)
                    {
                        city.army.soldierLevel.Clear();
                        city.army.soldierLevel.AddRange(src.soldierLevel);
                    }

                    if (src.hasSoldiersSpecified && src.hasSoldiers)
                    {
                        city.army.soldiers.Clear();
                        city.army.soldiers.AddRange(src.soldiers);
                    }

                    var DSWarrior = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
                    DSWarrior.SetArmy(city.army);
                }

                //--
                // invite users
                //--
                if (rCity.inviteUsers != null)
                {
                    // The invite, friend and blacklist maps are each rebuilt from scratch keyed by
                    // user id; Dictionary.Add throws on a repeated id, which would stop the rest
                    // of Handle.
                    var DSFriend = App.Instance.DataSysMgr.GetDataSys(DataSysID.Friends) as DataSysFriends;
                    DSFriend.InviteUsers.Clear();
                    foreach (var user in rCity.inviteUsers)
                    {
                        var Invite = new InviteUserInfo();
                        Invite.User = user;
                        DSFriend.InviteUsers.Add(Invite.User.id, Invite);
                    }
                }

                if (rCity.friends != null)
                {
                    var DSFriend = App.Instance.DataSysMgr.GetDataSys(DataSysID.Friends) as DataSysFriends;
                    DSFriend.Friends.Clear();
                    foreach (var user in rCity.friends)
                    {
                        var friend = new FriendInfo();
                        friend.User = user;
                        DSFriend.Friends.Add(friend.User.id, friend);
                    }
                }

                if (rCity.blackList != null)
                {
                    var DSFriend = App.Instance.DataSysMgr.GetDataSys(DataSysID.Friends) as DataSysFriends;
                    DSFriend.BlackList.Clear();
                    foreach (var user in rCity.blackList)
                    {
                        var friend = new BlackListInfo();
                        friend.User = user;
                        DSFriend.BlackList.Add(friend.User.id, friend);
                    }
                }

                if (rCity.userGuide != null && enableGuideSync)
                {
                    // Guide sync acts only on GUIDE_READY. With no guide running, a known guide ID
                    // is activated, and any ID other than 1 is also moved one step on. Example: ID
                    // 3 known, no current guide, gives SetActiveGuide(3) then NextStep(). With a
                    // guide running, the ID is queued as the next guide only if none is queued, it
                    // differs from currentNewbieStep and it is known.
                    if (rCity.userGuide.status == PBViewUserGuide.PBGuideStatus.GUIDE_READY)
                    {
                        if (App.Instance.NewbieGuideMgr.currentGuides == null)
                        {
                            if (App.Instance.NewbieGuideMgr.guideDict.ContainsKey(rCity.userGuide.guideGid))
                            {
                                App.Instance.NewbieGuideMgr.SetActiveGuide(rCity.userGuide.guideGid);
                                if (rCity.userGuide.guideGid != 1)
                                {
                                    App.Instance.NewbieGuideMgr.NextStep();
                                }
                            }
                        }
                        else
                        {
                            if (App.Instance.NewbieGuideMgr.nextGuide == null && App.Instance.NewbieGuideMgr.currentNewbieStep != rCity.userGuide.guideGid)
                            {
                                if (App.Instance.NewbieGuideMgr.guideDict.ContainsKey(rCity.userGuide.guideGid))
                                {
                                    App.Instance.NewbieGuideMgr.SetActiveNextGuide(rCity.userGuide.guideGid);
                                }
                            }
                        }

                    }
                }

                // Main tasks are rebuilt only for a non-empty list, so an empty list keeps the old
                // tasks; a repeated taskGid keeps the first entry, type 1 marks main tasks, and
                // the main UI is refreshed afterwards.
                if (rCity.tasks != null && rCity.tasks.Count > 0)
                {
                    var DSTaskManager = App.Instance.DataSysMgr.GetDataSys(DataSysID.TaskList) as DataSysTaskList;
                    DSTaskManager.mainTaskList.Clear();
                    foreach (var user in rCity.tasks)
                    {
                        var task = new TaskInfo();
                        task.mainTask = user;
                        task.type = 1;

                        if (!DSTaskManager.mainTaskList.ContainsKey(user.taskGid))
                        {
                            DSTaskManager.mainTaskList.Add(user.taskGid, task);
                        }
                    }

                    UI.MainUIFrame.mThis.UpdateMainUIValue();
                }

                // Daily tasks follow the same rules as main tasks, marked with type 2, again
                // refreshing the main UI.
                if (rCity.dailytasks != null && rCity.dailytasks.Count > 0)
                {
                    var DSTaskManager = App.Instance.DataSysMgr.GetDataSys(DataSysID.TaskList) as DataSysTaskList;
                    DSTaskManager.dailyTaskList.Clear();
                    foreach (var user in rCity.dailytasks)
                    {
                        var task = new TaskInfo();
                        task.dailyTask = user;
                        task.type = 2;

                        if (!DSTaskManager.dailyTaskList.ContainsKey(user.taskGid))
                        {
                            DSTaskManager.dailyTaskList.Add(user.taskGid, task);
                        }
                    }

                    UI.MainUIFrame.mThis.UpdateMainUIValue();
                }

                if (rCity.helpUserInfo != null)
                {
                    city.helpUserInfo = rCity.helpUserInfo;
                }

                // Buildings are copied into the city and then from the city into the buildings
                // data system's list, so both hold the same items.
                if (rCity.hasBuildingsSpecified && rCity.hasBuildings)
                {
                    city.buildings.Clear();
                    city.buildings.AddRange(rCity.buildings);

                    var DSBuilding = App.Instance.DataSysMgr.GetDataSys(DataSysID.Buildings) as DataSysBuildings;
                    DSBuilding.buildingList.Clear();
                    DSBuilding.buildingList.AddRange(city.buildings);
                }

                // Heroes are replaced in the city, then the warrior data system is updated from
                // that city list.
                if (rCity.hasHeroesSpecified && rCity.hasHeroes)
                {
                    city.heroes.Clear();
                    city.heroes.AddRange(rCity.heroes);

                    var DSWarrior = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
                    DSWarrior.UpdateHeros(city.heroes);
                }

                if (rCity.hasEquipFragmentSpecified && rCity.hasEquipFragment)
                {
                    city.equipFragments.Clear();
                    city.equipFragments.AddRange(rCity.equipFragments);
                }

                // Soul fragments are replaced in the city, then passed to the warrior data system.
                if (rCity.hasSoulFragmentsSpecified && rCity.hasSoulFragments)
                {
                    city.soulFragments.Clear();
                    city.soulFragments.AddRange(rCity.soulFragments);

                    var DSWarrior = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
                    DSWarrior.UpdateSouls(city.soulFragments);
                }

                // Equips and gems are each replaced in the city and then passed to the item data
                // system.
                if (rCity.hasEquipsSpecified && rCity.hasEquips)
                {
                    city.equips.Clear();
                    city.equips.AddRange(rCity.equips);

                    var DSItem = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
                    DSItem.UpdateEquips(city.equips);
                }

                if (rCity.hasGemsSpecified && rCity.hasGems)
                {
                    city.gem.Clear();
                    city.gem.AddRange(rCity.gem);

                    var DSItem = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
                    DSItem.UpdateGems(city.gem);
                }

                // Item effects are recomputed from the new item list, so this must follow the
                // AddRange.
                if (rCity.hasItemsSpecified && rCity.hasItems)
                {
                    city.items.Clear();
                    city.items.AddRange(rCity.items);

                    // update item effects
                    dataSysUser.UpdateItemEffects();
                }

                if (rCity.mysteryItem != null)
                {
                    city.mysteryItem = rCity.mysteryItem;
                    // A new refresh time resets the shop's countdown and clears mIsInitialized, so
                    // the shop sets itself up again.
                    if (city.mysteryItem.leftMysteryRefreshTimeSpecified)
                    {
                        var DSShop = App.Instance.DataSysMgr.GetDataSys(DataSysID.Shop) as DataSysShop;
                        DSShop.mTime = city.mysteryItem.leftMysteryRefreshTime;
                        DSShop.mIsInitialized = false;
                    }
                }

                if (rCity.hasArtifactSpecified && rCity.hasArtifact)
                {
                    city.artifacts.Clear();
                    city.artifacts.AddRange(rCity.artifacts);
                    // Artifacts raise their own change event right after the list is replaced,
                    // ahead of the general user change event.
                    dataSysUser.TriggerArtifactChangeEvent();
                }

                if (rCity.hasArtifactFragmentSpecified && rCity.hasArtifactFragment)
                {
                    city.heroArtFragments.Clear();
                    city.heroArtFragments.AddRange(rCity.heroArtFragments);
                }

                if (rCity.tavern != null)
                {
                    city.tavern = rCity.tavern;
                    DataSysHeroRecruit.UpdateDataFromServer(city.tavern);
                }

                if (rCity.addFriendSpecified)
                {
                    city.addFriend = rCity.addFriend;
                }

                if (rCity.staminaSpecified)
                {
                    city.stamina = rCity.stamina;
                }

                if (rCity.powerSpecified)
                {
                    city.power = rCity.power;
                }

                if (rCity.usedPopulationSpecified)
                {
                    city.usedPopulation = rCity.usedPopulation;
                }

                if (rCity.goldSpecified)
                {
                    city.gold = rCity.gold;
                }

                if (rCity.mojoSpecified)
                {
                    city.mojo = rCity.mojo;
                }

                if (rCity.xpSpecified)
                {
                    city.xp = rCity.xp;
                }

                if (rCity.leftPowerRecoverTimeSpecified)
                {
                    city.leftPowerRecoverTime = rCity.leftPowerRecoverTime;
                }

                if (rCity.leftStaminaRecoverTimeSpecified)
                {
                    city.leftStaminaRecoverTime = rCity.leftStaminaRecoverTime;
                }

                if (rCity.cityLevelSpecified)
                {
                    // oldCityLevel of -1 means no baseline yet, so the first level received
                    // becomes the baseline; isCityLevelUp is set when a later level is above it,
                    // and this code never moves the baseline or clears the flag. Example: first 3
                    // gives baseline 3 and no flag; later 4 sets the flag with the baseline still
                    // 3.
                    if (dataSysUser.oldCityLevel == -1)
                        dataSysUser.oldCityLevel = rCity.cityLevel;
                    city.cityLevel = rCity.cityLevel;
                    if (city.cityLevel > dataSysUser.oldCityLevel)
                    {
                        dataSysUser.isCityLevelUp = true;
                    }
                }

                if (rCity.enlargeProgressSpecified)
                {
                    // The previous progress is kept in oldCityEnlargeProgress before it is
                    // overwritten, so both values are available afterwards.
                    dataSysUser.oldCityEnlargeProgress = city.enlargeProgress;
                    city.enlargeProgress = rCity.enlargeProgress;
                }

                if (rCity.bagCapacitySpecified)
                {
                    city.bagCapacity = rCity.bagCapacity;
                }

                // Buy records are replaced only for a non-empty list; an empty list keeps the old
                // records.
                if (rCity.buyRecord != null && rCity.buyRecord.Count > 0)
                {
                    city.buyRecord.Clear();
                    city.buyRecord.AddRange(rCity.buyRecord);
                }

                // user info
                if (rCity.userInfo != null)
                {
                    // generatedName is the inverse of isSetName: a player who has not set a name
                    // keeps a generated one.
                    if (rCity.userInfo.isSetNameSpecified)
                    {
                        App.Instance.Game.generatedName = !rCity.userInfo.isSetName;
                    }

                    if (rCity.userInfo.idSpecified)
                        city.userInfo.id = rCity.userInfo.id;

                    if (rCity.userInfo.emailSpecified)
                        city.userInfo.email = rCity.userInfo.email;

                    if (rCity.userInfo.nameSpecified)
                        city.userInfo.name = rCity.userInfo.name;

                    if (rCity.userInfo.iconSpecified)
                        city.userInfo.icon = rCity.userInfo.icon;

                    if (rCity.userInfo.reg_finishedSpecified)
                        city.userInfo.reg_finished = rCity.userInfo.reg_finished;

                    if (rCity.userInfo.tutorial_finishedSpecified)
                        city.userInfo.tutorial_finished = rCity.userInfo.tutorial_finished;

                    if (rCity.userInfo.signSpecified)
                        city.userInfo.sign = rCity.userInfo.sign;

                    if (rCity.userInfo.iconSpecified)
                        city.userInfo.icon = rCity.userInfo.icon;

                    if (rCity.userInfo.vipSpecified)
                        city.userInfo.vip = rCity.userInfo.vip;

                    if (rCity.userInfo.serverIdSpecified)
                        city.userInfo.serverId = rCity.userInfo.serverId;
                }

                // arena
                if (rCity.arena != null)
                {
                    if (rCity.arena.rankSpecified)
                        city.arena.rank = rCity.arena.rank;

                    if (rCity.arena.scoreSpecified)
                        city.arena.score = rCity.arena.score;
                }

                // the player's alliance, as the alliance screens and the task link read it
                if (rCity.allianceSimple != null)
                {
                    city.allianceSimple = rCity.allianceSimple;
                }

                // alliance info in user info
                if (rCity.userInfo != null)
                {
                    if (rCity.userInfo.allianceIdSpecified)
                        city.userInfo.allianceId = rCity.userInfo.allianceId;

                    if (rCity.userInfo.allianceJoinWarSpecified)
                        city.userInfo.allianceJoinWar = rCity.userInfo.allianceJoinWar;

                    if (rCity.userInfo.allianceNickSpecified)
                        city.userInfo.allianceNick = rCity.userInfo.allianceNick;

                    if (rCity.userInfo.allianceScoreSpecified)
                        city.userInfo.allianceScore = rCity.userInfo.allianceScore;

                    if (rCity.userInfo.allianceTitleSpecified)
                        city.userInfo.allianceTitle = rCity.userInfo.allianceTitle;

                    if (rCity.userInfo.allianceContributionSpecified)
                        city.userInfo.allianceContribution = rCity.userInfo.allianceContribution;
                }

                if (rCity.instance != null)
                {
                    // These direct casts throw if the registered system has another type, unlike
                    // the as-casts elsewhere, which give null.
                    var adventureDatasys = (DataSysAdventure)App.Instance.DataSysMgr.GetDataSys(DataSysID.Adventure);
                    adventureDatasys.UpdateData(rCity.instance);
                }

                if (rCity.raidInstance != null)
                {
                    var raidAdventureDatasys = (DataSysEventAdventure)App.Instance.DataSysMgr.GetDataSys(DataSysID.EventAdventure);
                    raidAdventureDatasys.UpdateData(rCity.raidInstance);
                }

                if (rCity.starChest != null)
                {
                    city.starChest = rCity.starChest;
                }

                // Listeners see every city field copied above once this event fires.
                dataSysUser.TriggerChangeEvent();

                // battle list is the last one, because some of the operation depends of the value in dataSysUser
                if (rCity.arenaOpps != null && rCity.arenaOpps.Count > 0)
                {
                    // The opponent dictionary is rebuilt only for a non-empty list; isSelf marks
                    // the entry whose user id matches the local player, and a repeated id is
                    // logged and skipped, keeping the first entry.
                    var DSBL = App.Instance.DataSysMgr.GetDataSys(DataSysID.BattleList) as DataSysBattleList;
                    DSBL.BattleDict.Clear();

                    var DSUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
                    foreach (var item in rCity.arenaOpps)
                    {
                        var info = new BattleItemInfo();
                        info.opponent = item;
                        if (info.opponent.userSimple.id == DSUser.user.userInfo.id)
                        {
                            info.isSelf = true;
                        }
                        else
                        {
                            info.isSelf = false;
                        }

                        if (!DSBL.BattleDict.ContainsKey(info.opponent.userSimple.id))
                        {
                            DSBL.BattleDict.Add(info.opponent.userSimple.id, info);
                        }
                        else
                        {
                            Logger.LogWarning("key exsit!!!");
                        }
                    }
                }
            }

            // The server address changes after the city sync, so only later requests use the new
            // URL.
            if (commonResponse.serverSpecified)
            {
                App.Instance.HttpMgr.ChangeServerURL(commonResponse.server);
            }

            // Alliance summary and tech are taken by reference, gold is copied when specified, and
            // members are replaced only when the has-flag is set and true.
            if (commonResponse.alliance != null)
            {
                if (commonResponse.alliance.allianceSimple != null)
                {
                    dataSysUser.alliance.allianceSimple = commonResponse.alliance.allianceSimple;
                }

                if (commonResponse.alliance.tech != null)
                {
                    dataSysUser.alliance.tech = commonResponse.alliance.tech;
                }

                if (commonResponse.alliance.goldSpecified)
                {
                    dataSysUser.alliance.gold = commonResponse.alliance.gold;
                }

                if (commonResponse.alliance.hasMembersSpecified && commonResponse.alliance.hasMembers)
                {
                    dataSysUser.alliance.members.Clear();
                    dataSysUser.alliance.members.AddRange(commonResponse.alliance.members);
                }
            }

        }

        /// <summary>
        /// Parse the Serial Numbers of each Mail, and put them into a local list
        /// </summary>
        public static void TryParseMailIDs(PBCommonResponse commonResponse)
        {
            // Mail IDs go to the mail controller and are logged only when the has-flag is set, its
            // value is true and the user data system is registered. Example: IDs 11 and 12 log
            // "Got 2 Mail ID(s): 11 12 ". Otherwise a registered user system logs that mail is up
            // to date, and with none registered nothing happens.
            if (commonResponse.hasMailIdSpecified
                && commonResponse.hasMailId
                && App.Instance.DataSysMgr.GetDataSys(DataSysID.User) != null)
            {
                MailController.Instance.ProcessMailIDData(commonResponse.mailIds);
                StringBuilder str = new StringBuilder();
                str.Append(string.Format("Got {0} Mail ID(s): ", commonResponse.mailIds.Count));
                foreach (long i in commonResponse.mailIds)
                {
                    str.Append(i + " ");
                }
                Logger.Log(str.ToString());
            }
            else if (App.Instance.DataSysMgr.GetDataSys(DataSysID.User) != null)
            {
                Logger.Log("[MailSync]Mails up-to-date");
            }
        }

    }
}
