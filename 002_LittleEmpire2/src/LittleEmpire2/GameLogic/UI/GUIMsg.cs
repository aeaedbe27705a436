/*
 * Defines GUI messages that are dispatched by a numeric type. GUIMsg hashes its type string once
 * with SysUtil.StringToHash. Execute uses that hash to look up a delegate in the dictionary it is
 * given, casts it to GUIMsgMgr.GUIMsgHandler and calls it with the message. Each subclass passes a
 * type string to the base constructor and carries public payload fields that the sender sets after
 * construction. GUIAutoSpellMsg fixes its type string and takes its flag in the constructor.
 * GUISendUpwardsMsg ignores the dictionary and calls Unity's SendMessageUpwards on a GameObject.
 */
using LittleEmpire2.Base.Util;
using System.Collections.Generic;
using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using System.Runtime.InteropServices;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using com.zenmera.highlordserver.proto.view;

namespace LittleEmpire2.GameLogic.UI
{

    /// <summary>
    /// The type string passed in, not the class, decides which handler runs. Two different
    /// subclasses built with the same string reach the same delegate.
    /// </summary>
    internal class SoldierItemMsg : GUIMsg
    {
        public SoldierItemMsg(string a) : base(a)
        {
        }

        public SoldierRecruitmentInfo Soldier;
    }

    internal class SoldierItemInfoMsg : GUIMsg
    {
        public SoldierItemInfoMsg(string a) : base(a)
        {

        }

        public SoldierRecruitmentInfo Soldierinfo;
    }

    internal class BattleHeroItemMsg : GUIMsg
    {
        public BattleHeroItemMsg(string a) : base(a)
        {

        }

        public PBViewHero Hero;
    }

    internal class HeroToFightMsg : GUIMsg
    {
        public HeroToFightMsg(string a) : base(a)
        {

        }

        public PBViewHero Hero;
    }

    internal class ChangeToHeroGroup : GUIMsg
    {
        public ChangeToHeroGroup(string a) : base(a)
        {

        }
    }

    internal class RecruitmentItemMsg : GUIMsg
    {
        public RecruitmentItemMsg(string a) : base(a)
        {

        }

        public SoldierProduceInfo soldierproduceinfo;
    }

    internal class SoldierUpgradeItemInfoMsg : GUIMsg
    {
        public SoldierUpgradeItemInfoMsg(string a) : base(a)
        {
        }

        public SoldierUpgradeInfo soldierupgradeinfo;
    }

    internal class ScienceUpgradeItemInfoMsg : GUIMsg
    {
        public ScienceUpgradeItemInfoMsg(string a) : base(a)
        {
        }

        public ScienceUpgradeInfo scienceitem;
    }

    internal class FriendInfoMsg : GUIMsg
    {
        public FriendInfoMsg(string a) : base(a)
        {
            
        }

        public FriendInfo friendinfo;
    }

    internal class AroundPlayerInfoMsg : GUIMsg
    {
        public AroundPlayerInfoMsg(string a) : base(a)
        {
            
        }

        public AroundPlayerInfo itemaroundplayerinfo;
    }

    internal class InviteUserInfoMsg : GUIMsg
    {
        public InviteUserInfoMsg(string a) : base(a)
        {
            
        }

        public InviteUserInfo invitePlayerInfo;
    }

    internal class BlackListInfoMsg : GUIMsg
    {
        public BlackListInfoMsg(string a) : base(a)
        {

        }

        public BlackListInfo blackListInfo;
    }

    internal class TaskDetailMsg : GUIMsg
    {
        public TaskDetailMsg(string a) : base(a)
        {

        }

        public TaskInfo TaskInfo;
    }


    internal class BuyShopItemMsg : GUIMsg
    {
        public BuyShopItemMsg(string a) : base(a)
        {
        }

        /// <summary>
        /// Both fields stay at their int default of zero unless the sender assigns them.
        /// </summary>
        public int field_rid;

        public int gold;
    }

    internal class ClkHeroToBattleMsg : GUIMsg
    {
        public ClkHeroToBattleMsg(string a) : base(a)
        {
        }
    }
    internal class ActiveHeroMsg : GUIMsg
    {
        public ActiveHeroMsg(string a) : base(a)
        {
        }
        public int iHeroId;
    }
    internal class DragHeroToBattleMsg : GUIMsg
    {
        public DragHeroToBattleMsg(string a) : base(a)
        {
        }
        public bool direction;
    }

    internal class PvpWithOtherMsg : GUIMsg
    {
        public PvpWithOtherMsg(string a) : base(a)
        {

        }

        public BattleItemInfo BattleItemInfo;
    }

    internal class ViewHerosMsg : GUIMsg
    {
        public ViewHerosMsg(string a) : base(a)
        {

        }

        public TopListItemInfo topListItemInfo;
    }

    internal class HarvestMsg : GUIMsg
    {
        public HarvestMsg(string a) : base(a)
        {

        }

        public LogicObj logicObj;
    }

    internal class HarvestSelectMsg : GUIMsg
    {
        public HarvestSelectMsg(string a) : base(a)
        {

        }

        public LogicObj logicObj;
    }

    internal class TaskLinkClkMsg : GUIMsg
    {
        public TaskLinkClkMsg(string a) : base(a)
        {

        }

        public TaskInfo TaskInfo;
    }
    
    public class GUIAutoSpellMsg : GUIMsg {
        /// <summary>
        /// Every GUIAutoSpellMsg hashes this same string, so all of them share one dictionary key
        /// whatever the value of open.
        /// </summary>
        public static readonly string GUIAutoSpellMsgHash = "OpenLeftAutoSpell";
        public bool open;
        public GUIAutoSpellMsg(bool open) : base(GUIAutoSpellMsgHash) {
            this.open = open;
        }
    }
    public class GUIMsg
    {
        /// <summary>
        /// Only the hash is kept, not the original string, so the unknown-message warning can show
        /// only the number.
        /// </summary>
        int type;
        public int Type
        {
            get { return type; }
            set { type = value; }
        }

        public GUIMsg(string strMsgType)
        {
            // Hashing happens once at construction. Setting Type later changes which handler
            // Execute selects.
            Type = SysUtil.StringToHash(strMsgType);
        }

        public virtual void Execute(Dictionary<int, System.Delegate> data)
        {
            // A matching key is not enough: the stored delegate must be a GUIMsgMgr.GUIMsgHandler,
            // or the cast throws InvalidCastException.
            if (data.ContainsKey(Type))
                ((GUIMsgMgr.GUIMsgHandler)data[Type])(this);
            else
            {
                // An unregistered type is logged and dropped rather than thrown, so the sender
                // receives no error.
                Logger.LogWarning("unknown msg: " + Type);
            }
        }


        /// <summary>
        /// Starts false for every message; in this code only the GUISendUpwardsMsg constructor sets
        /// it to true.
        /// </summary>
        public bool isCheck = false;
    }

    public class GUISendUpwardsMsg : GUIMsg
    {
        GameObject go;
        string methodName;
        object parameter;
        SendMessageOptions option;

        /// <summary>
        /// Type becomes the hash of methodName. The Optional and DefaultParameterValue attributes
        /// make option default to DontRequireReceiver, so callers may leave it out.
        /// </summary>
        public GUISendUpwardsMsg(GameObject go, string methodName, object parameter, [Optional, DefaultParameterValue(SendMessageOptions.DontRequireReceiver)] SendMessageOptions option) : base(methodName)
        {
            this.go = go;
            this.methodName = methodName;
            this.parameter = parameter;
            this.option = option;
            isCheck = true;
        }

        /// <summary>
        /// The data dictionary is unused here, so this message never goes through a registered
        /// handler.
        /// </summary>
        public override void Execute(Dictionary<int, System.Delegate> data)
        {
            // A null parameter selects the overload without an argument, so receivers are called
            // with no value rather than with null.
            if (parameter == null)
                go.SendMessageUpwards(methodName, option);
            else
                go.SendMessageUpwards(methodName, parameter, option);
        }
    }
}
