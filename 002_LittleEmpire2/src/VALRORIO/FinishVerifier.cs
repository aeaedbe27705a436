/*
 * Reports through ExtRet that both armies have stayed unchanged for a long stretch with nobody
 * casting. Update is meant to run once per fixed step and adds 0.02 to a timer, while reading
 * ExtRet drives a two-phase check. Once the timer passes 5 with no casting, it snapshots both
 * alive counts and zeroes every warrior's PositionIndex. When the timer then passes 30, it returns
 * true only if neither count changed and no PositionIndex fell below -20; otherwise it takes a
 * fresh snapshot. Casting on either side sends it back to the first phase.
 */
using System;
using VALRORIO.Utils;
using VALRORIO.Configs;

namespace VALRORIO
{
    /// <summary>
    /// Carries no data; it signals only by its type.
    /// </summary>
    public class FinishException : Exception
    {
        public FinishException()
        {
        }
    }

    class FinishVerifier:Updatable
    {
        private bool mHasStart;
        private float mTimer;
        private int mActuallyAmount1;
        private int mActuallyAmount2;
        private Army mArmy1;
        private Army mArmy2;
        public FinishVerifier(Army army1, Army army2)
        {
            this.mArmy1 = army1;
            this.mArmy2 = army2;
        }

        public bool ExtRet
        {
            // Reading ExtRet changes state: the phase flag, the timer, the snapshot and every
            // warrior's PositionIndex. Each read therefore counts as one check.
            get 
            {
                //任意方在放技能则重置计数器
                if (mArmy1.ExtIsCasting || mArmy2.ExtIsCasting)
                {
                    mTimer = 0;
                    if (mHasStart)
                    {
                        mHasStart = false;
                    }
                }
                else
                {
                    if (mHasStart)
                    {
                        // Measured in Update calls, 30 is about 1500 steps of 0.02 and 5 is about
                        // 250 steps.
                        if (mTimer > 30)
                        {
                            if (mArmy1.AliveCount == this.mActuallyAmount1 
                                && mArmy2.AliveCount == this.mActuallyAmount2 
                                && this.VerifyArmy(this.mArmy1) && this.VerifyArmy(this.mArmy2))
                            {
                                return true;
                            }
                            else
                            {
                                // A failed check opens a new 30-unit window from the current
                                // counts, rather than going back to the 5-unit wait.
                                this.Reset();
                            }
                        }
                    }
                    else
                    {
                        if (mTimer > 5)
                        {
                            mHasStart = true;
                            this.Reset();
                        }
                    }
                }

                return false;
            }
        }
        public void Update()
        {
            mTimer += 0.02f;
        }

        private void Reset()
        {
            mTimer = 0;
            mActuallyAmount1 = mArmy1.AliveCount;
            mActuallyAmount2 = mArmy2.AliveCount; 
            this.Reset(mArmy1);
            this.Reset(mArmy2);
        }

        private bool VerifyArmy(Army army)
        {
            CompactArray<Warrior>[] lines = army.Warriors;
            foreach (CompactArray<Warrior> arr in lines)
            {
                bool hasInValidWarrior = false;
                arr.ForeachBreak(delegate(Warrior w)
                {
                    // PositionIndex was zeroed in Reset(Army), so this catches a warrior whose
                    // index has dropped below -20 since then. One such warrior fails the whole
                    // army.
                    if (w.PositionIndex < -20)
                    {
                        hasInValidWarrior = true;
                        return true;
                    }
                    return false;
                });

                if (hasInValidWarrior)
                {
                    return false;
                }
            }

                return true;
        }

        private void Reset(Army army)
        {
            CompactArray<Warrior>[] lines = army.Warriors;
            foreach (CompactArray<Warrior> arr in lines)
            {
                arr.Foreach(delegate(Warrior war)
                {
                    war.PositionIndex = 0;
                });
            }
        }
    }
}
