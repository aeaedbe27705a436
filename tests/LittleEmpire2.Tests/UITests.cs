using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace LittleEmpire2.Tests
{
    /// <summary>
    /// The UI framework in the running program: messages reach the frames that registered them, and
    /// GUIFrameMgr lays the open frames out in the order they opened.
    /// </summary>
    [Collection("Program")]
    public class UITests
    {
        [Fact]
        public void AMessageReachesTheHandlerOfTheFrameThatRegisteredIt()
        {
            Program.StartToLogin();
            GUIFrameMgr mgr = App.Instance.GUIFrameMgr;
            bool loginWasOpen = mgr.IsActive(GUIFrameID.AccountLogin);
            Close(GUIFrameID.AccountChangePassword);

            // AccountLoginFrame registered "OpenChangePassword"; its handler opens the change password frame.
            mgr.MsgMgr.SendMsg(new GUIMsg("OpenChangePassword"));
            // Handled in one frame, the open applies on the next.
            Step();
            Step();

            Assert.True(mgr.GetFrame(GUIFrameID.AccountChangePassword).IsActived);
            Close(GUIFrameID.AccountChangePassword);
            if (loginWasOpen)
            {
                mgr.Active(GUIFrameID.AccountLogin);
                Step();
            }
        }

        [Fact]
        public void AFrameOpenedLaterDrawsAboveTheEarlierOne()
        {
            Program.StartToLogin();
            Camera first = OpenWithCamera(GUIFrameID.HeroAttrDetail);
            Camera second = OpenWithCamera(GUIFrameID.DescriptionDialog);

            Assert.True(second.depth > first.depth);
            Assert.True(second.transform.position.z < first.transform.position.z);
            Close(GUIFrameID.DescriptionDialog);
            Close(GUIFrameID.HeroAttrDetail);
        }

        [Fact]
        public void APopupCoversTheFramesUnderItUntilItCloses()
        {
            Program.StartToLogin();
            Camera popup = OpenWithCamera(GUIFrameID.PlayerMailContent);
            Camera under = OpenWithCamera(GUIFrameID.HeroAttrDetail);

            // Opened after the popup, the ordinary frame still draws below it and is covered.
            Assert.True(popup.depth > under.depth);
            Assert.False(under.enabled);

            Close(GUIFrameID.PlayerMailContent);
            Assert.True(under.enabled);
            Close(GUIFrameID.HeroAttrDetail);
        }

        /// <summary>
        /// Opens the frame with a camera on its layout's root, as a screen's layout has, so the
        /// depth and cover GUIFrameMgr gives the frame can be read from it.
        /// </summary>
        private static Camera OpenWithCamera(int frameID)
        {
            GUIFrameMgr mgr = App.Instance.GUIFrameMgr;
            Close(frameID);
            mgr.Active(frameID);
            GameObject root = mgr.GetFrame(frameID).RootObject;
            Camera cam = root.GetComponent<Camera>() ?? root.AddComponent<Camera>();
            Step();
            Assert.True(mgr.GetFrame(frameID).IsActived);
            return cam;
        }

        private static void Close(int frameID)
        {
            App.Instance.GUIFrameMgr.DeActive(frameID, true);
            Step();
        }

        private static void Step()
        {
            PlayerLoop.Step(1f / 30f);
        }
    }
}
