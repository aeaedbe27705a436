/*
 * Tracks game time in milliseconds from DateTime.Now. Start seeds the game time from the system
 * clock. Each Update measures the system time since the previous call, adds it to the game time,
 * and exposes that step as ElapsedTime in milliseconds and ElapsedTimeFloat in seconds. Start must
 * run before the first Update, or the first step covers the whole span since tick zero.
 */
using System;

namespace LittleEmpire2.Base.Util
{
    /// <summary>
    /// 时钟管理器
    /// </summary>
    public class Clock
    {
        // 系统当前时间(毫秒)
        private long systemCurrentTimeMS;
        // 游戏当前时间(毫秒)
        private long gameCurrentTimeMS;
        // lastUpdate时的gameCurrentTime
        private long gameLastTimeMS;
        // 与上次更新相差的游戏时间(毫秒) 
        private long elapsedTimeMS;
        // 与上次更新相差的游戏时间(秒)
        private float elapsedTimeFloatMS;

        public Clock()
        {
        }

        public void Start()
        {

            systemCurrentTimeMS = SysUtil.TickToMilliSec(DateTime.Now.Ticks);
            
            gameCurrentTimeMS = systemCurrentTimeMS;
            // gameLastTimeMS starts 30 ms behind the current time, so it already lies in the past
            // before the first Update.
            gameLastTimeMS = gameCurrentTimeMS - 30;
        }

        public void Shutdown()
        {

        }

        /// <summary>
        /// 当前时间
        /// 单位：豪秒
        /// </summary>
        public long CurTickCount
        {
            get { return gameCurrentTimeMS; }
        }

        public long ElapsedTime
        {
            get { return elapsedTimeMS; }
        }

        public float ElapsedTimeFloat
        {
            get { return elapsedTimeFloatMS; }
        }


        public void Update()
        {
            gameLastTimeMS = gameCurrentTimeMS;

            // Example: if 16 ms passed, game time grows by 16, ElapsedTime is 16 and
            // ElapsedTimeFloat is 0.016. If the system clock moved back, game time moves back by
            // the raw delta, but ElapsedTime is clamped to 0.
            long elapsedMS = SysDeltaTime();

            gameCurrentTimeMS += elapsedMS;
            elapsedTimeMS = Math.Max(elapsedMS, 0);
            elapsedTimeFloatMS = elapsedTimeMS / 1000.0f;
        }

        private long SysDeltaTime()
        {
            long ticks = SysUtil.TickToMilliSec(DateTime.Now.Ticks);
            long deltaTime = ticks - systemCurrentTimeMS;
            // Storing the new reading makes each call measure only the time since the previous
            // one.
            systemCurrentTimeMS = ticks;

            return deltaTime;
        }
    }
}
