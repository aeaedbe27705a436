/*
 * Builds a Playback for one battle. Start stores both version numbers, the seed, the mode and both
 * armies and empties the manipulation list. Record appends manipulations in call order, and
 * GetPlayback copies the list into the Playback's array. PlaybackPlayer reads the same fields
 * back.
 */
using System.Collections.Generic;
using VALRORIO.Data;
using VALRORIO.Configs;

namespace VALRORIO
{
    class PlaybackRecorder
    {
        private Playback mPlayback = new Playback();
        private List<Manipulation> mManips = new List<Manipulation>();

        public PlaybackRecorder()
        {

        }

        public void Start(ArmyInfo leftInfo, ArmyInfo rightInfo, int seed, BattleMode mode)
        {
            mPlayback = new Playback();
            this.mPlayback.mVersion = 1;
            this.mPlayback.mConfigVersion = ConfigsManager.Instance.ExtVersion;
            this.mPlayback.mSeed = seed;
            this.mPlayback.mMode = mode;
            mPlayback.mLeftArmy = leftInfo;
            mPlayback.mRightArmy = rightInfo;
            mManips.Clear();
        }

        public void Record(Manipulation manip)
        {
            mManips.Add(manip);
        }

        public Playback GetPlayback()
        {
            if (mPlayback != null)
            {
                // Each call makes a new array snapshot, so manipulations recorded afterwards
                // appear only in a later call.
                mPlayback.mManips = mManips.ToArray();
            }
            return mPlayback;
        }
    }
}
