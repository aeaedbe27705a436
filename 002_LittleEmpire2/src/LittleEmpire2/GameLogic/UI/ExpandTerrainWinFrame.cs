/*
 * Shows the result window after a terrain expansion. Active writes expandGoldDesc into the label
 * at Camera/Anchor/Panel/DescLabel, and a close message hides the frame.
 */
using UnityEngine;

using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI
{
    class ExpandTerrainWinFrame : GUIFrame
    {
        public static ExpandTerrainWinFrame instance = null;
        
        /// <summary>
        /// Must be set before activation; Active copies it once, so later changes show only on the
        /// next activation.
        /// </summary>
        public string expandGoldDesc = string.Empty;

        public ExpandTerrainWinFrame(int id)
            : base(id)
        {
            instance = this;
            needClose = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr pMgr)
        {
            base.RegisterHandlers(pMgr);

            pMgr.RegisterHandler(
                SysUtil.StringToHash(UIMessageStr.ExpandTerrainCloseMsg),
                new GUIMsgMgr.GUIMsgHandler(HandleExpandTerrainCloseMsg));
        }

        internal override void UnRegisterHandlers(GUIMsgMgr pMgr)
        {
            base.UnRegisterHandlers(pMgr);

            pMgr.UnRegisterHandler(
                SysUtil.StringToHash(UIMessageStr.ExpandTerrainCloseMsg),
                new GUIMsgMgr.GUIMsgHandler(HandleExpandTerrainCloseMsg));
        }

        public override void Active()
        {
            base.Active();

            // The prefab must have a UILabel at this exact path under the root.
            Transform trans = RootObject.transform.FindChild("Camera/Anchor/Panel/DescLabel");
            UILabel labaInfo = trans.gameObject.GetComponent<UILabel>();
            labaInfo.text = expandGoldDesc;
        }

        void HandleExpandTerrainCloseMsg(GUIMsg pMsg)
        {
            // Hides by id with false as the second argument and plays no sound, unlike the
            // expand-terrain close.
            App.Instance.GUIFrameMgr.DeActive(GUIFrameID.ExpandTerrainWin, false);
        }
    }
}
