/*
 * Picks one attack timing per cast from a spell's configured list by a weighted random draw. It
 * then exposes the chosen entry's animation time, hit time and type until the next Reset. Spell
 * builds one of these per spell and calls Reset in TriggerInternal before each of its own casts.
 */
using System;
using VALRORIO.Configs;
using VALRORIO.Utils;

namespace VALRORIO
{
    class AttackTimeControll
    {
        private int mIndex;
        private SpellConfig.AttackTime[] mAttackTimes;
        private float mTotalChance;

        public AttackTimeControll(SpellConfig.AttackTime[] attackTime)
        {
            this.mAttackTimes = attackTime;
            // A null or empty list becomes a single fallback entry with both times at 0.1.
            // mTotalChance then stays 0, so Reset never redraws and index 0 is always used.
            if (attackTime == null || attackTime.Length < 1)
            {
                this.mAttackTimes = new SpellConfig.AttackTime[] { 
                    new SpellConfig.AttackTime(0.1F, 0.1F) };
            }
            else
            {
                foreach (SpellConfig.AttackTime attarckT in attackTime)
                {
                    this.mTotalChance += attarckT.relation;
                }
            }
        }

        public float ExtPlayTime { get { return this.mAttackTimes[this.mIndex].animationTime; } }
        public float ExtTime { get { return this.mAttackTimes[this.mIndex].attackTime; } }
        public int ExtTargetAmount { get { return this.mAttackTimes[this.mIndex].type; } }
        public int ExtIndex { get { return this.mIndex; } }

        public void Reset(BattleRandom rd)
        {
            // Example: with relations 1 and 3 and a draw of 2.5, subtracting 1 leaves 1.5 and
            // subtracting 3 leaves -1.5, so index 1 is chosen. With zero total weight, or when no
            // entry brings the draw to 0 or below, mIndex keeps its earlier value.
            if (mTotalChance > 0)
            {
                float rand = rd.Random(mTotalChance);
                for (int i = 0; i < mAttackTimes.Length; i++)
                {
                    rand -= mAttackTimes[i].relation;
                    if (rand <= 0)
                    {
                        mIndex = i;
                        break;
                    }
                }
            }
        }
    }
}
