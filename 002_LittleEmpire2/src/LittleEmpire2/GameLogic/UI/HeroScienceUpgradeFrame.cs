/*
 * Constructs a GUI frame from a resource id and keeps the last instance in a static field; it
 * registers no handlers and adds no behaviour of its own.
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
    class HeroScienceUpgradeFrame : GUIFrame
    {
        public static HeroScienceUpgradeFrame instance = null;

        public HeroScienceUpgradeFrame(int resId)
            : base(resId)
        {
            instance = this;
        }
    }
}
