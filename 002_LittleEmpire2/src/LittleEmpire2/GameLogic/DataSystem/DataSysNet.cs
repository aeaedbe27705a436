/*
 * Sends a periodic sync request to the server: Update adds the clock's elapsed time on each tick
 * and, once the total passes 20, calls the sync sender and restarts the count from zero. Nothing
 * accumulates while the game is in the login state.
 */
using UnityEngine;
using LittleEmpire2.Base.NetWork;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgSender;
namespace LittleEmpire2.GameLogic.DataSystem
{
    public class DataSysNet : DataSys
    {
        public static DataSysNet mSys;
        public DataSysNet(int pInID)
            : base(pInID)
        {
            // mSys is static, so it refers to the most recently constructed instance.
            mSys = this;
        }

        #region 驱动

        public HttpMsg mMainMsgQueue;
        public void Init()
        {

        }

        private float _syncTime;
        public void ResetIntervalTime()
        {
            _syncTime = 0;
        }
        public override void Update()
        {
            base.Update();
            if (App.Instance.GameStateMgr.CurrentState is LoginState)
            {
                return;
            }


            _syncTime += App.Instance.Clock.ElapsedTimeFloat;
            if (_syncTime > 20)
            {
                HttpGeneralSender.SendSyncRequest();
                _syncTime = 0;
            }
        }

        #endregion 驱动
    }
}
