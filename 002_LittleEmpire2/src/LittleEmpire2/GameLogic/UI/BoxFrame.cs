/*
 * Frame whose only state is a static reference to its latest constructed instance.
 */
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI
{
    class BoxFrame : GUIFrame
    {
        public static BoxFrame frame;
        public BoxFrame(int assetId):base(assetId)
        {
            frame = this;
        }
    }
}
