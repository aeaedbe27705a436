/*
 * Replays a recorded battle. Prepare loads both armies with the recorded seed and mode and queues
 * the recorded manipulations. Update, called with the current frame count, posts every queued
 * manipulation whose frame has been reached.
 */
using System.Collections.Generic;
using VALRORIO.Data;
using VALRORIO.Utils;

namespace VALRORIO
{
    class PlaybackPlayer
    {
        private Playback mPlayback;
        private BattleManager mBattle;
        private CompactArray<Manipulation> mManips = new CompactArray<Manipulation>();

        public PlaybackPlayer(Playback playback)
        {
            this.mPlayback = playback;
        }

        public void Prepare(BattleManager bm)
        {
            this.mBattle = bm;

            //初始化部署阵型
            mBattle.LoadArmy(mPlayback.mLeftArmy, mPlayback.mRightArmy, mPlayback.mSeed, mPlayback.mMode);
            mManips.Clear();
            mManips.AddRange(mPlayback.mManips);
        }

        public void Update(int frameCount)
        {
            int frame = frameCount;
            bool hasCompact = false;
            // The scan stops at the first manipulation still in the future, so the queue must be
            // in frame order; null entries are skipped. Example: frames 3, 5 and 9 at frame 5 post
            // the first two and leave 9 queued.
            mManips.ForeachBreak(delegate(Manipulation manip, int index)
            {
                if (manip != null)
                {
                    if (manip.mFrame <= frame)
                    {
                        mBattle.PostManipulationInternal(manip);
                        mManips.SetNull(index);
                        hasCompact = true;
                    }
                    else
                    {
                        return true;
                    }
                }

                return false;
            });

            if (hasCompact)
            {
                // Posted entries were nulled inside the loop, and compacting removes them so the
                // next call starts at the first pending one.
                mManips.Compact();
            }
        }
    }
}
