/*
 * Frame with a numeric id that adds no message handlers of its own; registering and unregistering
 * go straight through to the base GUIFrame.
 */
using com.zenmera.highlordserver.proto;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    public class SocialDialogFrame : GUIFrame
    {
        public SocialDialogFrame(int id) : base(id)
        {
        }

        internal override void RegisterHandlers(GUIMsgMgr UI)
        {
            base.RegisterHandlers(UI);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr UI)
        {
            base.UnRegisterHandlers(UI);
        }
    }
}
