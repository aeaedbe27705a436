/*
 * Records one battle's outcome: win, lose or jump, a hit flag, the playback, and each side's dead
 * and surviving warriors. Initiate derives the survivors from the playback armies, removing walls
 * and any warrior whose position matches a dead one. InitiateJump only sets the result and the
 * playback.
 */
using System.Collections.Generic;

namespace VALRORIO.Data
{
    public class BattleResult
    {
        public enum FightResultType
        {
            win,
            lose,
            retreat,
            jump,
        }

        bool isHit;
        FightResultType result;
        Playback playback;

        List<WarriorInfo> attackLeft;
        List<WarriorInfo> attackRight;

        List<WarriorInfo> deathLeft;
        List<WarriorInfo> deathRight;

        public BattleResult()
        {
        }

        public FightResultType Result
        {
            get { return result; }
        }

        public bool Win
        {
            get { return result == FightResultType.win; }
        }

        public bool Jumped
        {
            get { return result == FightResultType.jump; }
        }

        public bool IsHit
        {
            get { return isHit; }
        }

        public Playback Playback
        {
            get { return playback; }
        }

        public List<WarriorInfo> DeathWarriorLeft
        {
            get
            {
                return deathLeft;
            }
        }

        public List<WarriorInfo> DeathWarriorRight
        {
            get
            {
                return deathRight;
            }
        }

        public List<WarriorInfo> LiveWarriorRight
        {
            get
            {
                return attackRight;
            }
        }

        public List<WarriorInfo> LiveWarriorLeft
        {
            get
            {
                return attackLeft;
            }
        }

        /// <summary>
        /// Leaves isHit and all four warrior lists as they were, which is false and null on a new
        /// object.
        /// </summary>
        public void InitiateJump( Playback playback )
        {
            this.result = FightResultType.jump;
            this.playback = playback;
        }

        /// <summary>
        /// Needs a playback with both armies and non-null death lists, since the survivor lists are
        /// built from them.
        /// </summary>
        public void Initiate( bool win, bool isHit, Playback playback, List<WarriorInfo> deathLeft, List<WarriorInfo> deathRight )
        {
            this.result = win ? FightResultType.win : FightResultType.lose;
            this.isHit = isHit;
            this.playback = playback;
            this.deathLeft = deathLeft;
            this.deathRight = deathRight;
            this.attackLeft = GetLiveWarriors( playback.mLeftArmy.Warriors, deathLeft );
            this.attackRight = GetLiveWarriors( playback.mRightArmy.Warriors, deathRight );
        }

        /// <summary>
        /// Walls never count as survivors. With warriors [wall, A, B] and a death at B's position,
        /// the result is [A].
        /// </summary>
        private List<WarriorInfo> GetLiveWarriors( IEnumerable<WarriorInfo> warriors, ICollection<WarriorInfo> deaths )
        {
            List<WarriorInfo> lives = new List<WarriorInfo>();
            foreach( var warrior in warriors )
            {
                if( !warrior.IsWall )
                {
                    bool dead = false;
                    foreach( var death in deaths )
                    {
                        if( warrior.SamePosition( death ) )
                        {
                            dead = true;
                            break;
                        }
                    }
                    if( !dead )
                    {
                        lives.Add( warrior );
                    }
                }
            }
            return lives;
        }


    }
}
