// Stand-in for the game server (not the real one): the account's own actions: binding an email and
// a password to the account (register), changing the password, and taking a finished task's or
// daily task's reward (experience raises the player level by the level table, and a new level readies
// the guide that opens there), the tasks' progress; and the notifications the account is told (another
// player's help).
using System.Collections.Generic;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.rpc;
using com.zenmera.highlordserver.proto.view;

namespace GameServerStandIn
{
    public partial class GameServer
    {
        public const int ErrorWrongOldPassword = 110;
        public const int ErrorFieldEmpty = 111;
        public const int ErrorEmailTaken = 112;
        public const int ErrorTaskNotFinished = 113;

        // The tasks of the config whose actions the stand-in counts, as their texts name them: build a
        // barracks and the daily gold-mine harvests (a task whose taskLink is a level counts that level's
        // wins). 加入部落 is left open: its link is the client's only way to the alliance screens, and
        // the client hides a finished task's link.
        private const int TaskBarracks = 1, DailyTaskHarvest = 2;

        partial class Account
        {
            // The helps with the account's buildings (building key and helper) it was told of.
            public List<string> toldHelps = new List<string>();
            // The tasks and daily tasks that moved since the account's last answer.
            public List<PBViewUserTask> movedTasks = new List<PBViewUserTask>();
            public List<PBViewUserDailyTask> movedDailyTasks = new List<PBViewUserDailyTask>();
        }

        partial void AddAccountHandlers()
        {
            accountHandlers["register"] = (account, req, resp, common) => Register(account, (PBRegisterMessage.PBRequest)req, common);
            // The password is changed from the account screen too, before a login: the request
            // names the account by its email and proves it by the old password.
            handlers["changePassword"] = (req, resp, common) => ChangePassword((PBChangePasswordMessage.PBRequest)req, common);
            accountHandlers["getTaskReward"] = (account, req, resp, common) => GetTaskReward(account, ((PBGetTaskRewardMessage.PBRequest)req).taskGid, common);
            accountHandlers["getDailyTaskReward"] = (account, req, resp, common) => GetDailyTaskReward(account, ((PBGetDailyTaskRewardMessage.PBRequest)req).taskGid, common);
        }

        // An email no other account logs in with, and a password: the account logs in with either
        // its key or that email from now on, with that password.
        private bool Register(Account account, PBRegisterMessage.PBRequest request, PBCommonResponse common)
        {
            if (string.IsNullOrEmpty(request.email) || string.IsNullOrEmpty(request.password)) return Fail(common, ErrorFieldEmpty);
            Account other;
            if (accountsByEmail.TryGetValue(request.email, out other) && other != account) return Fail(common, ErrorEmailTaken);
            accountsByEmail[request.email] = account;
            account.password = request.password;
            account.view.reg_finished = true;
            account.city.userInfo.email = request.email;
            account.city.userInfo.reg_finished = true;
            common.city = new PBViewUser { userInfo = new PBViewUserSimple { id = account.city.userInfo.id, email = request.email, reg_finished = true } };
            return true;
        }

        private bool ChangePassword(PBChangePasswordMessage.PBRequest request, PBCommonResponse common)
        {
            if (string.IsNullOrEmpty(request.email) || string.IsNullOrEmpty(request.oldPassword) || string.IsNullOrEmpty(request.password)) return Fail(common, ErrorFieldEmpty);
            Account account;
            if (!accountsByEmail.TryGetValue(request.email, out account)) return Fail(common, ErrorUnknownAccount);
            if (account.password != request.oldPassword) return Fail(common, ErrorWrongOldPassword);
            account.password = request.password;
            return true;
        }

        // A finished task of the account (status 1) pays its config's rewards and leaves the list.
        private bool GetTaskReward(Account account, long taskGid, PBCommonResponse common)
        {
            PBViewUserTask task = account.city.tasks.Find(t => t.taskGid == taskGid);
            PBTaskConf row = conf.tasks.Find(t => t.gid == taskGid);
            if (task == null || row == null || task.status != 1) return Fail(common, ErrorTaskNotFinished);
            PBViewUserGuide guide = account.city.userGuide;
            foreach (PBViewReward reward in row.rewards)
            {
                if (reward.type == (int)GlobalType.PlayerXP) GainXp(account, reward.count);
                else Grant(account, reward);
            }
            account.city.tasks.Remove(task);
            common.delete = new PBViewDelete();
            common.delete.tasks.Add(task);
            common.city = new PBViewUser { xp = account.city.xp, gold = account.city.gold, mojo = account.city.mojo, wallHp = account.city.wallHp };
            if (account.city.level != account.toldLevel) common.city.level = account.city.level;
            if (account.city.userGuide != guide) common.city.userGuide = account.city.userGuide;
            return true;
        }

        // A finished daily task (status 1) pays its config's rewards and is marked taken (status 2).
        private bool GetDailyTaskReward(Account account, long taskGid, PBCommonResponse common)
        {
            PBViewUserDailyTask task = account.city.dailytasks.Find(t => t.taskGid == taskGid);
            PBDailyTaskConf row = conf.dailyTasks.Find(t => t.gid == taskGid);
            if (task == null || row == null || task.status != 1) return Fail(common, ErrorTaskNotFinished);
            PBViewUserGuide guide = account.city.userGuide;
            foreach (PBViewReward reward in row.rewards)
            {
                if (reward.type == (int)GlobalType.PlayerXP) GainXp(account, reward.count);
                else Grant(account, reward);
            }
            task.status = 2;
            common.update = new PBViewUpdate();
            common.update.dailytasks.Add(task);
            common.city = new PBViewUser { xp = account.city.xp, gold = account.city.gold, mojo = account.city.mojo, wallHp = account.city.wallHp };
            if (account.city.level != account.toldLevel) common.city.level = account.city.level;
            if (account.city.userGuide != guide) common.city.userGuide = account.city.userGuide;
            return true;
        }

        // An action a task of the account in progress (status 0) counts: one more, and the task is
        // finished (status 1) at its config's target count. The account is told in its next answer.
        private void MoveTask(Account account, int gid)
        {
            PBViewUserTask task = account.city.tasks.Find(t => t.taskGid == gid && t.status == 0);
            PBTaskConf row = conf.tasks.Find(t => t.gid == gid);
            if (task == null || row == null) return;
            if (++task.finishDatas[0].finishCount >= row.conditionList[0].targetCount) task.status = 1;
            account.movedTasks.Add(task);
        }

        private void MoveDailyTask(Account account, int gid)
        {
            PBViewUserDailyTask task = account.city.dailytasks.Find(t => t.taskGid == gid && t.status == 0);
            PBDailyTaskConf row = conf.dailyTasks.Find(t => t.gid == gid);
            if (task == null || row == null) return;
            if (++task.finishCount >= row.condition.targetCount) task.status = 1;
            account.movedDailyTasks.Add(task);
        }

        // Experience within the level, as the player screen shows it against the level's span of the
        // level table (the xp of the level less that of the one below); a full span moves the player
        // to the next level listed, with that level's wall, and pays the left level's levelUpRewards.
        private void GainXp(Account account, int xp)
        {
            account.city.xp += xp;
            while (true)
            {
                PBUserLevelConf level = conf.levelConf.Find(l => l.userLevel == account.city.level);
                PBUserLevelConf below = conf.levelConf.Find(l => l.userLevel == account.city.level - 1);
                if (level == null || !conf.levelConf.Exists(l => l.userLevel == account.city.level + 1)) return;
                int span = level.xp - (below == null ? 0 : below.xp);
                if (account.city.xp < span) return;
                account.city.xp -= span;
                account.city.level++;
                account.city.wallHp += conf.levelConf.Find(l => l.userLevel == account.city.level).wallHp - level.wallHp;
                level.levelUpRewards.ForEach(r => Grant(account, r));
                ReadyGuide(account);
            }
        }

        // A help another player gave one of the account's buildings (Social.cs keeps the helpers on
        // the building) is told in the account's next successful answer, one at a time (the client shows
        // the first notification only), as the client shows it: a title and a text, in the client's
        // language. The tasks that moved are sent changed in the next successful answer too.
        partial void Notify(Account account, PBCommonResponse common)
        {
            if (!common.success) return;
            if (account.movedTasks.Count + account.movedDailyTasks.Count > 0)
            {
                if (common.update == null) common.update = new PBViewUpdate();
                common.update.tasks.AddRange(account.movedTasks);
                common.update.dailytasks.AddRange(account.movedDailyTasks);
                account.movedTasks.Clear();
                account.movedDailyTasks.Clear();
            }
            foreach (PBViewBuilding building in account.city.buildings)
            {
                foreach (long helper in building.helpUers)
                {
                    string help = building.key + ":" + helper;
                    if (account.toldHelps.Contains(help)) continue;
                    account.toldHelps.Add(help);
                    common.notifications.Add(new PBViewNotification { title = "好友帮助", content = accountsById[helper].city.userInfo.name + "帮你的建筑加速了" });
                    return;
                }
            }
        }

        // The guide of the guide table that opens at the account's new level (its level), once the
        // guide it follows (preGid, 0 for none) was the account's: the account keeps it as its guide
        // ready to play, which the answer that raised the level and every login hand to the client
        // (CommonResponseHandle starts it). The client never tells how far a guide got, so a kept
        // guide starts again at each login.
        private void ReadyGuide(Account account)
        {
            int before = account.city.userGuide == null ? 0 : account.city.userGuide.guideGid;
            PBGuideConf guide = conf.guideConfs.Find(g => g.level == account.city.level && g.preGid == before);
            if (guide != null) account.city.userGuide = new PBViewUserGuide { guideGid = guide.gid, status = PBViewUserGuide.PBGuideStatus.GUIDE_READY };
        }
    }
}
