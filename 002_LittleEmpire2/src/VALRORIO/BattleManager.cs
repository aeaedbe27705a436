using System.Collections.Generic;
using VALRORIO.Actions;
using VALRORIO.Data;
using VALRORIO.Utils;

namespace VALRORIO
{
    /// <summary>
    /// Runs one battle between a left and a right army on a grid of RowCount lanes. The battle is
    /// simulated in fixed frames of FrameTime seconds from a seeded random sequence, so the same
    /// armies, seed and player inputs always give the same battle; every battle is recorded, and
    /// a recorded one can be played again. Use: PrepareFight (or PrepareReplay), Fight, then
    /// Update each frame until OnFinish; result then holds the outcome.
    /// </summary>
    public class BattleManager
    {
        public const float FrameTime = 0.02f;
        /// <summary>
        /// A battle still going after this many seconds is cut short and lost by the left side.
        /// </summary>
        public const float MaxFightTime = 300f;

        private enum State
        {
            Idle,
            Prepared,
            Fighting,
            Finished,
        }

        public readonly Army leftArmy;
        public readonly Army rightArmy;
        public BattleResult result;
        internal readonly BattleRandom random_ = new BattleRandom();
        internal readonly ActionsPool pool_ = new ActionsPool();
        internal readonly DamageQueue pendingDamage_ = new DamageQueue();
        /// <summary>
        /// The number of freeze requests still open; the battle is frozen while it is positive.
        /// </summary>
        internal int ctrler_;
        /// <summary>
        /// Set for PVP battles, where the player's own army is the right one.
        /// </summary>
        internal bool totemReversed_;

        private readonly float scale;
        private readonly int rowCount;
        private readonly int columnCount;
        private readonly float centerX;
        private readonly float offsetX;
        private readonly float offsetY;
        private State state = State.Idle;
        private int frame;
        private float elapsed;
        private int warriorIdSeed;
        private FinishVerifier verifier;
        private readonly PlaybackRecorder recorder = new PlaybackRecorder();
        private PlaybackPlayer player;
        private Playback replay;
        private readonly List<Manipulation> pendingManips = new List<Manipulation>();

        public event Warrior.RunHandler OnStart;
        public event Warrior.RunHandler OnFinish;
        public event Warrior.RunHandler OnJumpToEnd;
        public event Warrior.RunHandler OnFreezingStart;
        public event Warrior.RunHandler OnFreezingEnd;
        public event Warrior.WarriorHandler OnAddWarrior;

        /// <summary>
        /// scale is the size of a grid cell in world units. Each army has columnCount columns on
        /// the field, units placed further back enter it as reinforcements; middleCount empty
        /// columns lie between the two armies. offsetX and offsetY move the field, in cells, when
        /// it is shown.
        /// </summary>
        public BattleManager(float scale, int rowCount, int columnCount, int middleCount, int offsetX, int offsetY)
        {
            this.scale = scale;
            this.rowCount = rowCount;
            this.columnCount = columnCount;
            this.offsetX = offsetX;
            this.offsetY = offsetY;
            // The left army's back edge is at 0 and the right army's at the far end; each army
            // stands between its back edge and the middle.
            this.centerX = columnCount + middleCount * 0.5f;
            this.leftArmy = new Army(this, 0, true);
            this.rightArmy = new Army(this, columnCount * 2 + middleCount, false);
        }

        public int RowCount
        {
            get { return this.rowCount; }
        }

        public int ColumnCount
        {
            get { return this.columnCount; }
        }

        internal BattleRandom Random
        {
            get { return this.random_; }
        }

        /// <summary>
        /// The number of frames run so far.
        /// </summary>
        public int Frame
        {
            get { return this.frame; }
        }

        public bool vs
        {
            get { return this.totemReversed_; }
        }

        /// <summary>
        /// Sets up a new battle with a fresh seed and starts recording it.
        /// </summary>
        public void PrepareFight(ArmyInfo left, ArmyInfo right, BattleMode mode)
        {
            this.player = null;
            this.replay = null;
            int seed = this.random_.ResetRandomSeed();
            this.recorder.Start(left, right, seed, mode);
            this.LoadArmy(left, right, seed, mode);
        }

        /// <summary>
        /// Sets up the battle of a playback; its inputs are applied at their frames and inputs
        /// posted meanwhile are ignored. The battle runs the same whether or not the caller has
        /// cached its assets.
        /// </summary>
        public void PrepareReplay(Playback playback, bool cached)
        {
            this.replay = playback;
            this.player = new PlaybackPlayer(playback);
            this.player.Prepare(this);
        }

        /// <summary>
        /// Puts both armies on the field. The left army is loaded first, then the right one, which
        /// links its units with the left's; units are announced through OnAddWarrior as they are
        /// placed. The right army casts its heroes' spells by itself.
        /// </summary>
        public void LoadArmy(ArmyInfo left, ArmyInfo right, int seed, BattleMode mode)
        {
            this.state = State.Idle;
            this.frame = 0;
            this.elapsed = 0;
            this.warriorIdSeed = 0;
            this.ctrler_ = 0;
            this.result = null;
            this.verifier = null;
            this.pendingManips.Clear();
            this.pendingDamage_.Clear();
            this.pool_.Clear();
            this.totemReversed_ = mode == BattleMode.PVP;
            this.random_.SetRandomSeed(seed);
            this.rightArmy.Clear();
            this.leftArmy.LoadArmy(left, this.rightArmy, true);
            this.rightArmy.LoadArmy(right, this.leftArmy, false);
            this.rightArmy.SetAutoSpell(true);
            this.state = State.Prepared;
        }

        public void Fight()
        {
            if (this.state != State.Prepared)
            {
                return;
            }
            this.leftArmy.Fight();
            this.rightArmy.Fight();
            this.verifier = new FinishVerifier(this.leftArmy, this.rightArmy);
            this.state = State.Fighting;
            if (this.OnStart != null)
            {
                this.OnStart();
            }
        }

        /// <summary>
        /// Advances the battle by dt seconds: as many whole frames as fit, the rest carried over
        /// to the next call.
        /// </summary>
        public void Update(float dt)
        {
            if (this.state != State.Fighting)
            {
                return;
            }
            this.elapsed += dt;
            while (this.elapsed >= FrameTime && this.state == State.Fighting)
            {
                this.elapsed -= FrameTime;
                this.Step();
            }
        }

        /// <summary>
        /// Runs the battle to its end at once.
        /// </summary>
        public void UpdateToEnd()
        {
            while (this.state == State.Fighting)
            {
                this.Step();
            }
        }

        /// <summary>
        /// Ends the battle with the given outcome for the left army. A battle ends only once.
        /// </summary>
        public void Finish(bool win)
        {
            if (this.state == State.Finished || this.state == State.Idle)
            {
                return;
            }
            this.state = State.Finished;
            this.pendingDamage_.Flush();
            if (win)
            {
                this.leftArmy.Win();
                this.rightArmy.Lose();
            }
            else
            {
                this.leftArmy.Lose();
                this.rightArmy.Win();
            }
            Warrior enemyBase = this.rightArmy.baseWarrior;
            bool isHit = enemyBase != null && enemyBase.HpRate < 1;
            this.result = new BattleResult();
            this.result.Initiate(win, isHit, this.GetPlayback(), new List<WarriorInfo>(this.leftArmy.DeadWarriors), new List<WarriorInfo>(this.rightArmy.DeadWarriors));
            if (this.OnFinish != null)
            {
                this.OnFinish();
            }
        }

        /// <summary>
        /// The battle as recorded so far, or the playback being replayed.
        /// </summary>
        public Playback GetPlayback()
        {
            return this.replay ?? this.recorder.GetPlayback();
        }

        /// <summary>
        /// Gives a player input to the battle. It is recorded with the frame it takes effect on,
        /// the next one, and applied at the start of that frame.
        /// </summary>
        public void PostManipulation(Manipulation manip)
        {
            if (this.player != null || this.state == State.Finished || this.state == State.Idle)
            {
                return;
            }
            manip.mFrame = this.frame + 1;
            this.recorder.Record(manip);
            this.pendingManips.Add(manip);
        }

        internal void PostManipulationInternal(Manipulation manip)
        {
            manip.Execute(this);
        }

        internal int AllocateWarriorId()
        {
            return ++this.warriorIdSeed;
        }

        internal void FireAddWarrior(Warrior warrior)
        {
            if (this.OnAddWarrior != null)
            {
                this.OnAddWarrior(warrior);
            }
        }

        internal void RequestStartFreeze()
        {
            if (this.ctrler_++ == 0 && this.OnFreezingStart != null)
            {
                this.OnFreezingStart();
            }
        }

        internal void RequestStopFreeze()
        {
            if (this.ctrler_ > 0 && --this.ctrler_ == 0 && this.OnFreezingEnd != null)
            {
                this.OnFreezingEnd();
            }
        }

        public float EngineToScreenX(float x)
        {
            return (x - this.centerX + this.offsetX) * this.scale;
        }

        public float EngineToScreenY(float y)
        {
            return (y - this.rowCount * 0.5f + this.offsetY) * this.scale;
        }

        public float EngineToScreenSize(float size)
        {
            return size * this.scale;
        }

        public float EngineToWorldX(float x)
        {
            return this.EngineToScreenX(x);
        }

        /// <summary>
        /// Rows run toward -z in the world.
        /// </summary>
        public float EngineToWorldZ(float y)
        {
            return -this.EngineToScreenY(y);
        }

        /// <summary>
        /// Clamps an X to the field, between the two armies' back edges.
        /// </summary>
        internal float ConstrainX(float x)
        {
            return BattleMath.Constrain(x, this.leftArmy.OriginX, this.rightArmy.OriginX);
        }

        internal float ConstrainY(float y)
        {
            return BattleMath.Constrain(y, 0, this.rowCount);
        }

        /// <summary>
        /// One frame: the inputs due, both armies, their actions, then the hp changes are
        /// announced and the end is checked.
        /// </summary>
        private void Step()
        {
            this.frame++;
            if (this.player != null)
            {
                this.player.Update(this.frame);
            }
            else
            {
                foreach (Manipulation manip in this.pendingManips)
                {
                    this.PostManipulationInternal(manip);
                }
                this.pendingManips.Clear();
            }
            this.leftArmy.Update();
            this.rightArmy.Update();
            this.leftArmy.UpdateActions();
            this.rightArmy.UpdateActions();
            this.pendingDamage_.Flush();
            this.verifier.Update();
            if (this.leftArmy.IsLost || this.rightArmy.IsLost)
            {
                this.Finish(!this.leftArmy.IsLost);
            }
            else if (this.verifier.ExtRet || this.frame * FrameTime >= MaxFightTime)
            {
                // Nothing has changed for a long time, or the time is up: the left army has not
                // won. The result is marked as a jump.
                this.Finish(false);
                this.result.InitiateJump(this.result.Playback);
                if (this.OnJumpToEnd != null)
                {
                    this.OnJumpToEnd();
                }
            }
        }
    }

    /// <summary>
    /// The hp changes of a frame. They are announced to each warrior's OnDeltaHp listeners at the
    /// end of the frame, in the order they happened.
    /// </summary>
    internal class DamageQueue
    {
        private struct Entry
        {
            public Warrior source;
            public Warrior target;
            public int info;
            public float delta;
            public DamageType type;
        }

        private readonly List<Entry> entries = new List<Entry>();

        public void Queue(Warrior source, Warrior target, int info, float delta, DamageType type)
        {
            Entry entry;
            entry.source = source;
            entry.target = target;
            entry.info = info;
            entry.delta = delta;
            entry.type = type;
            this.entries.Add(entry);
        }

        public void Flush()
        {
            // A listener may change hp again; those changes are announced in the next flush.
            Entry[] pending = this.entries.ToArray();
            this.entries.Clear();
            foreach (Entry entry in pending)
            {
                entry.target.FireOnDeltaHp(entry.source, entry.info, entry.delta, entry.type);
            }
        }

        public void Clear()
        {
            this.entries.Clear();
        }
    }
}
