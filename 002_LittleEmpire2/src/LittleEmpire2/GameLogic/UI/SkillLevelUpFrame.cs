/*
 * Skill level-up dialog. The constructor publishes the frame through the static Instance and sets
 * AutoClose, and each activation asks the wrapper to run InitUI with no argument after base setup.
 * The hero, skill key, gid, level and gem costs are static fields, so every instance shares them
 * and they can be set through the type name before the frame opens.
 */
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using com.zenmera.highlordserver.proto;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.HttpMsgSender;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    class SkillLevelUpFrame : GUIFrame
    {
        /// <summary>
        /// Set by the constructor, so it holds the most recently constructed frame.
        /// </summary>
        public static SkillLevelUpFrame Instance = null;
        public static PBViewHero mHero;
        public static int mSkillKey;
        //技能gid和当前等级
        public static int mSkillGid;
        public static int mSkillLevel;
        
        //升级前使用的魔法石
        public static int mNeedGem;
        //升级后需要的魔法石
        public static int mNextNeedGem;

    
        public SkillLevelUpFrame(int id): base(id)
        {
            Instance = this;
            AutoClose = true;
        }

    
        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
        }
    
        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
        }
    
        private void HandleXMessage(GUIMsg msg)
        {
            // Messages that are not an XGUIMsg return here without any further work.
            XGUIMsg xGUIMsg = msg as XGUIMsg;
            if(xGUIMsg == null)
                return;
        }

        #region overload

        public override void Active()
        {
            base.Active();

            CallWapperFunction("InitUI", null);
        }
        #endregion
    }
}
