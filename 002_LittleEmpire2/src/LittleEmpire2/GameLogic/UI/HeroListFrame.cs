/*
 * Runs the hero list screen in two modes. In the default mode, a click on a hero opens its detail
 * or inheritance screen. In the experience mode, entered through ShowExpForHeros, the player feeds
 * an item from one item slot to heroes. Item use is batched: the pending hero and count are held,
 * and a request is sent only when the player switches to another hero or the screen closes.
 * DeActive sends what is left and resets the mode and the batch state.
 */
using UnityEngine;

using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;

using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;

using LittleEmpire2.Base.Util;
using LittleEmpire2.Base.Sound;

namespace LittleEmpire2.GameLogic.UI
{
    class HeroListFrame : GUIFrame
    {
        public static HeroListFrame instance = null;

        public HeroListFrame(int resId)
            : base(resId)
        {
            instance = this;
            IsNgui = true;
        }

        /// <summary>
        /// Zero means no hero has a pending feed yet.
        /// </summary>
        public long selectedHeroId;//要喂养的目标英雄ID
        public int selectedHeroPos;//要喂养的英雄的ITEM POS
        /// <summary>
        /// Static mode flag read outside this class; DeActive always restores eHero.
        /// </summary>
        public static HeroListFrameOpenModel model;
        /// <summary>
        /// Enters experience mode for the item slot itemPos with no hero chosen, then activates the
        /// list.
        /// </summary>
        public void ShowExpForHeros(int itemPos)
        {
            selectedHeroId = 0;
            this.selectedHeroPos = itemPos;
            HeroListFrame.model = HeroListFrameOpenModel.eHeroExp;
            App.Instance.GUIFrameMgr.Active(GUIFrameID.HeroList);
        }

        public int GetRetainCount()
        {
            return retainCount;
        }

        /// <summary>
        /// Takes the latest hero and count from the view. If a different hero was pending with a
        /// count above 0, that batch is sent first and true is returned. For example, hero A with 3
        /// and then hero B with 1 sends 3 items to A and leaves B with 1 pending; calling again for
        /// the same hero only replaces the count.
        /// </summary>
        public bool SetHeroAndCount(long id, int count)
        {
            bool dealed = false;

            if (selectedHeroId != 0 && selectedHeroId != id)
            {
                if (retainCount > 0)
                {
                    dealed = true;
                    SendUseItemMsg(selectedHeroPos, retainCount, selectedHeroId);
                }
            }
            selectedHeroId = id;
            retainCount = count;

            return dealed;
        }

        /// <summary>
        /// Items chosen for selectedHeroId but not yet sent.
        /// </summary>
        int retainCount;

        /// <summary>
        /// The item slot position is turned into an item id through the item data system before the
        /// use request is sent.
        /// </summary>
        void SendUseItemMsg(int itemPos, int count, long heroId)
        {
            DataSysItem dataSysItem = App.Instance.DataSysMgr.GetDataSys(DataSysID.Item) as DataSysItem;
            HttpItemSender.SendPBItemUseMessage(dataSysItem.GetItemId(itemPos), count, heroId);
        }

        #region mgr

        /// <summary>
        /// Each message is bound by its hashed name; UnRegisterHandlers removes the same five
        /// pairs.
        /// </summary>
        internal override void RegisterHandlers(GUIMsgMgr msgManager)
        {
            base.RegisterHandlers(msgManager);

            msgManager.RegisterHandler(SysUtil.StringToHash("HeroListToBattle"), HandleHeroListToBattle);

            msgManager.RegisterHandler(SysUtil.StringToHash("HeroListInherit"), HandleHeroListInherit);

            msgManager.RegisterHandler(SysUtil.StringToHash("SelectHeroInList"), HandleSelectHeroInList);

            msgManager.RegisterHandler(SysUtil.StringToHash("HeroListEvolve"), HandleHeroListEvolve);

            msgManager.RegisterHandler(SysUtil.StringToHash("CloseHeroList"), HandleCloseHeroList);

        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgManager)
        {
            base.UnRegisterHandlers(msgManager);

            msgManager.UnRegisterHandler(SysUtil.StringToHash("HeroListToBattle"), HandleHeroListToBattle);

            msgManager.UnRegisterHandler(SysUtil.StringToHash("HeroListInherit"), HandleHeroListInherit);

            msgManager.UnRegisterHandler(SysUtil.StringToHash("SelectHeroInList"), HandleSelectHeroInList);

            msgManager.UnRegisterHandler(SysUtil.StringToHash("HeroListEvolve"), HandleHeroListEvolve);

            msgManager.UnRegisterHandler(SysUtil.StringToHash("CloseHeroList"), HandleCloseHeroList);
        }
        #endregion

        public override void Active()
        {
            base.Active();


            CallWapperFunction("InitHeroListUI");
        }

        public override void DeActive()
        {
            // Pending items are sent only when the hero id, count and item position are all above
            // zero.
            if(selectedHeroId > 0 && retainCount >0 && selectedHeroPos >0)
            {
                SendUseItemMsg(selectedHeroPos, retainCount, selectedHeroId);
            }

            // The mode and batch fields are cleared before base.DeActive, so the next opening
            // starts in the default mode.
            HeroListFrame.model = HeroListFrameOpenModel.eHero; 
            selectedHeroId = 0;
            retainCount = 0;
            selectedHeroPos = 0;
            base.DeActive();
        }

        void HandleHeroListToBattle(GUIMsg msg)
        {
            QuickParamMsg qMsg = msg as QuickParamMsg;
        }

        void HandleHeroListInherit(GUIMsg msg)
        {
            QuickParamMsg qMsg = msg as QuickParamMsg;
            Logger.Log("Click hero inherit - index: " + qMsg.LongParam);

            // LongParam carries the hero's unique id.
            HeroInheritFrame.curHeroId = qMsg.LongParam;
            
            App.Instance.GUIFrameMgr.Active(GUIFrameID.HeroInherit);
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.HeroList);
        }

        void HandleSelectHeroInList(GUIMsg msg)
        {
            QuickParamMsg qMsg = msg as QuickParamMsg;
            Logger.Log("select hero in hero list - index: " + qMsg.LongParam);

            DataSysWarrior dataWarrior = (DataSysWarrior)App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior);
            PBViewHero hero = dataWarrior.GetHero(qMsg.LongParam);
            // The detail frame's statics are filled before activation, so its Active and Refresh
            // draw this hero; chooseHeroType 1 is what Refresh passes to ShowChooseHero.
            HeroInformationFrame.curSelectHeroId = qMsg.LongParam;
            HeroInformationFrame.curSelectHero = hero;
            HeroInformationFrame.chooseHeroType = 1;
            App.Instance.GUIFrameMgr.Active(GUIFrameID.HeroInformation);
        }

        void HandleHeroListEvolve(GUIMsg msg)
        {
            QuickParamMsg qMsg = msg as QuickParamMsg;


            DataSysWarrior dataWarrior = (DataSysWarrior)App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior);

            // IntParam is a soul id here, and the hero owning that soul is looked up from it.
            PBViewHero hero = dataWarrior.GetHeroBySoulID(qMsg.IntParam);
            if (hero == null)
            {
                return;
            }
            PBWarriorConf heroConf = App.Instance.configMgr.GetWarriorConf(hero.gid, 0);
            // A hero below its config's evolveLevel is logged and the handler returns.
            if (hero != null && hero.level < heroConf.hero.evolveLevel)
            {

                Logger.Log("hero level not reached evolveLevel heroid:" + hero.id 
                    + "  level:" +hero.level + "   evolveLevel:"+ heroConf.hero.evolveLevel);
                return;
            }
            
        }
        void HandleCloseHeroList(GUIMsg msg)
        {
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.HeroList);
            App.Instance.SoundMgr.Play(AudioResources.bubble);
        }
    }
}
