/*
 * Runs one side of a lane-based battle. Warriors live in per-row arrays. Warriors whose column
 * lies beyond the grid wait in per-row pending queues, and Update walks them in once their path is
 * clear, then advances every warrior, removes the dead and decides defeat. LoadArmy must run
 * first: it clears the army and places on-grid warriors in comparer order. Each placed warrior is
 * linked to the own-side warrior it stands behind and, in both directions, to enemies sharing its
 * rows, so enemy links form once the second army loads. Fight, Win and Lose set the state that
 * Update switches on, and UpdateActions lets dying warriors finish before they are dropped. The
 * target queries search this army's rows for a caster passed in, and share one scratch list.
 */
using VALRORIO.Configs;
using VALRORIO.Data;
using VALRORIO.Utils;
using System.Collections.Generic;

namespace VALRORIO
{
		public class Army : Updatable
		{
		    internal const float WalkInDistance = 1f;
		    
		    /// <summary>
		    /// Side flag. Each position formula, walk-in test and sort order branches on it, and
		    /// IsEnemy compares it with a warrior's team_.
		    /// </summary>
		    internal bool isLeft;
		    /// <summary>
		    /// Needed by AddWarrior to link newcomers to enemies in the same rows, and by
		    /// GetRandomSpellSpot for its fallback x range.
		    /// </summary>
		    internal Army enemyArmy;
		    internal BattleManager battleManager;
		    /// <summary>
		    /// Set by AddWarrior when a base warrior is added. Update reads IsAlive on it, so a
		    /// base must have been added before Update runs in the Fighting state.
		    /// </summary>
		    internal Warrior baseWarrior;
		    internal CompactArray<Hero> heroes;
		    /// <summary>
		    /// Block warriors only. GetFrontBlockTargets searches this list instead of scanning
		    /// every row.
		    /// </summary>
		    internal CompactArray<Warrior> blocks;
		    /// <summary>
		    /// Dead warriors flagged IsData are moved here out of their row and kept until their
		    /// UpdateActions call reports completion.
		    /// </summary>
		    internal CompactArray<Warrior> dyingWarriors;
		    internal List<WarriorInfo> deadWarriors;
		    /// <summary>
		    /// One lane per grid row, indexed by WarriorInfo.Row. A warrior is stored only in the
		    /// lane of its top row, even when it is taller than one row.
		    /// </summary>
		    internal CompactArray<Warrior>[] warriors;
		    /// <summary>
		    /// Per-row queues of warriors still to walk in, each sorted by comparer so that the
		    /// entry at index 0 is the next candidate.
		    /// </summary>
		    internal CompactArray<WarriorInfo>[] pendingWarriors;
		    /// <summary>
		    /// Starts as Fighting, the enum's zero value, until Fight, Win, Lose or Update changes
		    /// it.
		    /// </summary>
		    private State state;
		    private float originX;
		    private VALRORIO.Data.ArmyInfo armyInfo;
		    private CompactArray<Halo> halos;
		    private bool isEngaged;
		    /// <summary>
		    /// True while any pending queue may still hold entries. The lose check in Update waits
		    /// for it to clear.
		    /// </summary>
		    private bool hasPending;
		    /// <summary>
		    /// Recomputed every Fighting Update. It counts only living soldiers, heroes and
		    /// monsters, never blocks or the base, so the target queries that test it return
		    /// nothing when only those remain.
		    /// </summary>
		    private int aliveCount;
		    private bool autoSpell;
		    /// <summary>
		    /// Scratch list reused by every query. Each query clears it first, so its contents are
		    /// valid only until the next query on this army.
		    /// </summary>
		    private List<Warrior> targets;
		    /// <summary>
		    /// Maps an owner to the ghosts spawned for it. Update kills and forgets these ghosts
		    /// when the owner dies.
		    /// </summary>
		    private Dictionary<Warrior, List<Warrior>> ghosts;
		    /// <summary>
		    /// Built from isLeft so that sorting orders warriors by their front edge on this side.
		    /// </summary>
		    private CompareWarriorInfo comparer;
		    private bool isControlled;
		    
		    public VALRORIO.Data.ArmyInfo Info
		    {
		        get { return armyInfo; }
		        set { armyInfo = value; }
		    }
		    
		    public bool HasNoHero
		    {
		        get { return heroes.IsEmpty; }
		    }
		    
		    public Hero FirstHero
		    {
		        get { return heroes.First; }
		    }
		    
		    public VALRORIO.Utils.CompactArray<Hero> Heroes
		    {
		        get { return heroes; }
		    }
		    
		    public bool IsLeft
		    {
		        get { return isLeft; }
		    }
		    
		    public List<VALRORIO.Data.WarriorInfo> DeadWarriors
		    {
		        get { return deadWarriors; }
		    }
		    
		    public bool IsEngaged
		    {
		        get { return isEngaged; }
		    }
		    
		    public int AliveCount
		    {
		        get { return aliveCount; }
		    }
		    
		    public bool IsLost
		    {
		        get { return state == State.Lose; }
		    }
		    
		    public BattleManager Manager
		    {
		        get { return battleManager; }
		    }
		    
		    public float OriginX
		    {
		        get { return originX; }
		    }
		    
		    public VALRORIO.Utils.CompactArray<Warrior>[] Warriors
		    {
		        get { return warriors; }
		    }
		    
		    /// <summary>
		    /// True while one of the heroes casts a tap spell.
		    /// </summary>
		    public bool ExtIsCasting
		    {
		        get
		        {
		            bool casting = false;
		            // ForeachBreak stops at the first hero whose IsSpelling is true, so casting
		            // keeps that true value. With no heroes it stays false.
		            heroes.ForeachBreak(delegate(Hero hero)
		            {
		                casting = hero.IsSpelling;
		                return casting;
		            });
		            return casting;
		        }
		    }
		    
		    public bool IsAutoSpell
		    {
		        get { return autoSpell; }
		    }
		    
		    public bool IsControlled
		    {
		        get { return isControlled; }
		        set { isControlled = value; }
		    }
		    
		    internal VALRORIO.Utils.BattleRandom Random
		    {
		        get { return battleManager.Random; }
		    }
		    
		    /// <summary>
		    /// Lanes get room for twice the grid's column count so that walk-ins and ghosts fit
		    /// beside the placed warriors. Pending queues use the default CompactArray size.
		    /// </summary>
		    public Army(BattleManager manager, float originX, bool isLeft)
		    {
		        this.isLeft = isLeft;
		        battleManager = manager;
		        this.originX = originX;
		        int rowCount = manager.RowCount;
		        int columnCount = manager.ColumnCount;
		        warriors = CreateWarriorArrays(rowCount, columnCount * 2);
		        pendingWarriors = CreateWarriorArrays(rowCount);
		        heroes = new CompactArray<Hero>();
		        blocks = new CompactArray<Warrior>(rowCount * columnCount);
		        dyingWarriors = new CompactArray<Warrior>();
		        deadWarriors = new List<WarriorInfo>();
		        targets = new List<Warrior>();
		        ghosts = new Dictionary<Warrior, List<Warrior>>();
		        comparer = new CompareWarriorInfo(isLeft);
		    }
		    
		    /// <summary>
		    /// Empties all collections and references so the instance can be reused by LoadArmy.
		    /// The Army object, its lane arrays and its comparer survive.
		    /// </summary>
		    public void Clear()
		    {
		        armyInfo = null;
		        enemyArmy = null;
		        baseWarrior = null;
		        halos = null;
		        hasPending = false;
		        autoSpell = false;
		        heroes.Clear();
		        blocks.Clear();
		        dyingWarriors.Clear();
		        deadWarriors.Clear();
		        targets.Clear();
		        ghosts.Clear();
		        foreach (CompactArray<Warrior> row in warriors)
		        {
		            row.Clear();
		        }
		        
		        foreach (CompactArray<WarriorInfo> pending in pendingWarriors)
		        {
		            pending.Clear();
		        }
		    }
		    
		    public void LoadArmy(VALRORIO.Data.ArmyInfo info, Army enemy, bool controlled)
		    {
		        // Clearing first drops any warriors, pending entries, halos and ghosts from a
		        // previous load before the new roster is placed.
		        Clear();
		        IsControlled = controlled;
		        enemyArmy = enemy;
		        armyInfo = info;
		        if (info != null)
		        {
		            // With a null info the army stays empty. Update would then fail on the missing
		            // baseWarrior.
		            FillWarriors(info.Warriors);
		        }
		    }
		    
		    public VALRORIO.Data.TechSegment GetTechSegment(int index)
		    {
		        // Returns null instead of throwing when there is no info, no segment array or an
		        // index outside it.
		        if ((armyInfo != null && armyInfo.TechSegments != null && index >= 0) && index < armyInfo.TechSegments.Length)
		        {
		            return armyInfo.TechSegments[index];
		        }
		        
		        return null;
		    }
		    
		    public void Fight()
		    {
		        foreach (CompactArray<Warrior> row in warriors)
		        {
		            // Every placed warrior is put into its fight mode and then into waiting.
		            // Warriors that walk in later get StartFight and StartMove from WalkInBattle
		            // instead.
		            row.Foreach((warrior) => 
		            {
		                warrior.StartFight();
		                warrior.StartWait();
		            });
		        }
		        
		        state = State.Fighting;
		    }
		    
		    public Hero GetHero(int heroId)
		    {
		        int id = heroId;
		        Hero found = null;
		        // Linear search. It returns the first hero whose Info equals heroId, or null when
		        // none matches.
		        heroes.ForeachBreak(delegate(Hero hero)
		        {
		            if (hero.Info == id)
		            {
		                found = hero;
		                return true;
		            }
		            else
		            {
		                return false;
		            }
		        });
		        return found;
		    }
		    
		    public bool IsEnemy(Warrior warrior)
		    {
		        // A warrior is an enemy when its team_ flag differs from this army's isLeft.
		        return !(isLeft == warrior.team_);
		    }
		    
		    public void AddGhostWarrior(Warrior owner, int type, int level, float duration, int count)
		    {
		        List<Warrior> ghostList;
		        // The ghost list for an owner is created lazily on first use and kept even after
		        // it is emptied.
		        ghosts.TryGetValue(owner, out ghostList);
		        if (ghostList == null)
		        {
		            ghostList = new List<Warrior>();
		            ghosts[owner] = ghostList;
		        }
		        
		        // Ghost height comes from the config for the requested type and level. The stack
		        // is count ghosts tall.
		        int height = ConfigsManager.Instance.GetWarriorConfig(type, level).height;
		        int center = owner.inf_.Row + (owner.inf_.Height / 2);
		        // Centring example: an owner on Row 2 with Height 4 has its centre at row 4. Three
		        // ghosts of height 2 then start at row 4 - 3 = 1. The start is moved up so the stack
		        // ends within the grid, and clamped at 0.
		        int row = center - (((height * count) / 2));
		        // A stack taller than the grid gives a negative start here, which the next check
		        // raises to 0.
		        if (row + (height * count) > battleManager.RowCount)
		        {
		            row = battleManager.RowCount - (height * count);
		        }
		        if (row < 0)
		        {
		            row = 0;
		        }
		        
		        for (int i = 0; i < count; i++)
		        {
		            // After clamping, the rows past RowCount are cut off, so fewer than count
		            // ghosts can be created.
		            if (row >= battleManager.RowCount)
		            {
		                break;
		            }
		            
		            // Column 0 and SlotIndex -1 mark the ghost as created here rather than loaded
		            // from the army roster.
		            WarriorInfo info = WarriorInfo.Create(type, level, 0);
		            info.Column = 0;
		            info.Row = row;
		            info.SlotIndex = -1;
		            Warrior ghost = CreateWarrior(info, true);
		            ghost.SetGhost(owner, duration);
		            // The ghost is placed against the owner's edge: on the left its MinX takes the
		            // owner's MinTgX, on the right its MinTgX takes the owner's MinX.
		            if (isLeft)
		            {
		                ghost.MinX = owner.MinTgX;
		            }
		            else
		            {
		                ghost.MinTgX = owner.MinX;
		            }
		            
		            // A ghost is tracked only if AddWarrior accepted it, which can fail when its
		            // lane is full.
		            if (WalkInBattle(ghost) != null)
		            {
		                ghostList.Add(ghost);
		            }
		            
		            // The row advances even when a ghost was rejected, so later ghosts keep their
		            // slots in the stack.
		            row += info.Height;
		        }
		    }
		    
		    /// <summary>
		    /// Converts grid coordinates to battlefield x. With ColumnCount 5 and originX 10, the
		    /// left army puts column 0 at MinX 14, column 4 at 10, and the base (column 5) at 9.
		    /// With originX 20, the right army puts column 0 at 15, column 4 at 19, and the base at
		    /// 20.
		    /// </summary>
		    public void SetWarriorPosition(Warrior warrior, int column, int row)
		    {
		        if (isLeft)
		        {
		            warrior.MinX = ((battleManager.ColumnCount - 1) - column) + originX;
		        }
		        else
		        {
		            warrior.MinX = originX - ((battleManager.ColumnCount - column));
		        }
		        
		        warrior.MinY = row;
		    }
		    
		    /// <summary>
		    /// The state is set before the warriors are told, and Update does nothing outside
		    /// Fighting, so the army freezes after this call.
		    /// </summary>
		    public void Win()
		    {
		        state = State.Win;
		        foreach (CompactArray<Warrior> row in warriors)
		        {
		            row.Foreach((warrior) => 
		            {
		                warrior.Win();
		            });
		        }
		    }
		    
		    public void Lose()
		    {
		        state = State.Lose;
		        foreach (CompactArray<Warrior> row in warriors)
		        {
		            row.Foreach((warrior) => 
		            {
		                warrior.Lose();
		            });
		        }
		    }
		    
		    public virtual void Update()
		    {
		        switch (state)
		        {
		            case State.Fighting:
		                {
		                    // The flag is cleared first and set again by each non-empty queue. It
		                    // stays true for one more frame after the last entry leaves, which
		                    // delays the lose check below.
		                    if (hasPending)
		                    {
		                        hasPending = false;
		                        int rowIndex = 0;
		                        while (rowIndex < pendingWarriors.Length)
		                        {
		                            CompactArray<WarriorInfo> pending = pendingWarriors[rowIndex];
		                            if (!pending.IsEmpty)
		                            {
		                                // A full lane blocks only its own queue. The other rows
		                                // are still tried.
		                                if (!warriors[rowIndex].IsFull)
		                                {
		                                    WarriorInfo info = pending.Get(0);
		                                    // Only the head of each queue is considered, so one
		                                    // warrior per row can enter per frame.
		                                    if (CanWalkIn(info))
		                                    {
		                                        Warrior warrior = CreateWarrior(info, false);
		                                        // Newcomers spawn one unit outside originX, away
		                                        // from the enemy. WalkingProcess measures their
		                                        // progress from exactly this spot.
		                                        if (isLeft)
		                                        {
		                                            warrior.MinTgX = originX - 1f;
		                                        }
		                                        else
		                                        {
		                                            warrior.MinX = originX + 1f;
		                                        }
		                                        
		                                        // When AddWarrior rejects the newcomer, the info
		                                        // stays at the head of its queue and is tried again
		                                        // next frame.
		                                        if (WalkInBattle(warrior) != null)
		                                        {
		                                            pending.RemoveAt(0);
		                                        }
		                                    }
		                                }
		                                
		                                hasPending = true;
		                            }
		                            
		                            rowIndex++;
		                        }
		                    }
		                    
		                    // Warriors advance before the sweep, so deaths caused this frame are
		                    // collected in the same Update.
		                    foreach (CompactArray<Warrior> row in warriors)
		                    {
		                        row.Foreach((warrior) => 
		                        {
		                            warrior.Update();
		                        });
		                    }
		                    
		                    aliveCount = 0;
		                    isEngaged = false;
		                    foreach (CompactArray<Warrior> row in warriors)
		                    {
		                        row.Foreach(delegate(Warrior warrior, int index)
		                        {
		                            // The base is never counted or removed here. Its death is
		                            // tested separately below.
		                            if (warrior == baseWarrior)
		                            {
		                                return;
		                            }
		                            
		                            WarriorCategory category = warrior.Category;
		                            List<Warrior> ghostList;
		                            Warrior.State warriorState = warrior.CurrState;
		                            if (warriorState == Warrior.State.dead)
		                            {
		                                // Dead warriors are set to null in place and the row is
		                                // compacted after the loop, since removing entries
		                                // mid-iteration would shift indexes.
		                                row.SetNull(index);
		                                if (warrior.IsData)
		                                {
		                                    dyingWarriors.Add(warrior);
		                                }
		                                
		                                switch (category)
		                                {
		                                    case WarriorCategory.Hero:
		                                        heroes.Remove((Hero)(warrior));
		                                        break;
		                                        
		                                    case WarriorCategory.Block:
		                                        blocks.Remove(warrior);
		                                        break;
		                                }
		                                
		                                // An owner's death kills all of its ghosts and empties its
		                                // ghost list.
		                                ghosts.TryGetValue(warrior, out ghostList);
		                                if (ghostList != null && ghostList.Count > 0)
		                                {
		                                    foreach (Warrior ghost in ghostList)
		                                    {
		                                        ghost.StartDie();
		                                    }
		                                    
		                                    ghostList.Clear();
		                                }
		                                
		                                // A dying ghost removes itself from its owner's list so it
		                                // is not told to die twice.
		                                if (warrior.HasGhost)
		                                {
		                                    ghosts.TryGetValue(warrior.GhostTarget, out ghostList);
		                                    if (ghostList != null)
		                                    {
		                                        ghostList.Remove(warrior);
		                                    }
		                                }
		                            }
		                            else
		                            {
		                                // Only these three categories count as alive and can set
		                                // isEngaged. Blocks, the base and any other category are
		                                // ignored.
		                                switch (category)
		                                {
		                                    case WarriorCategory.Soldier:
		                                    case WarriorCategory.Hero:
		                                    case WarriorCategory.Monster:
		                                        aliveCount++;
		                                        if (!isEngaged)
		                                        {
		                                            isEngaged = warrior.IsAttacking;
		                                        }
		                                        
		                                        break;
		                                }
		                            }
		                        });
		                        row.Compact();
		                    }
		                    
		                    // Defeat comes either from a dead base, or from no fighters remaining
		                    // with nothing left waiting to walk in.
		                    if (!baseWarrior.IsAlive)
		                    {
		                        state = State.Lose;
		                    }
		                    else if (aliveCount == 0 && (!hasPending))
		                    {
		                        state = State.Lose;
		                    }
		                }
		                
		                break;
		        }
		    }
		    
		    public void UpdateActions()
		    {
		        foreach (CompactArray<Warrior> row in warriors)
		        {
		            row.Foreach((warrior) => 
		            {
		                warrior.UpdateActions();
		            });
		        }
		        
		        bool removed = false;
		        // UpdateActions returning true means the dying warrior has finished, so it is
		        // dropped. The compaction runs only when something was removed.
		        dyingWarriors.Foreach(delegate(Warrior warrior, int index)
		        {
		            if (warrior.UpdateActions())
		            {
		                dyingWarriors.SetNull(index);
		                removed = true;
		            }
		        });
		        if (removed)
		        {
		            dyingWarriors.Compact();
		        }
		    }
		    
		    /// <summary>
		    /// Returns the first warrior, in row order then storage order, whose own HitTest
		    /// accepts the point, or null.
		    /// </summary>
		    public Warrior HitTest(float x, float y)
		    {
		        float hitX = x;
		        float hitY = y;
		        Warrior hit = null;
		        if (warriors != null)
		        {
		            foreach (CompactArray<Warrior> row in warriors)
		            {
		                row.ForeachBreak(delegate(Warrior warrior)
		                {
		                    if (warrior.HitTest(hitX, hitY))
		                    {
		                        hit = warrior;
		                        return true;
		                    }
		                    else
		                    {
		                        return false;
		                    }
		                });
		                if (hit != null)
		                {
		                    break;
		                }
		            }
		        }
		        
		        return hit;
		    }
		    
		    public Warrior[] GetRoundWarriors(Warrior source, float range)
		    {
		        Warrior owner = source;
		        float radius = range;
		        // The result is copied out with ToArray, so the caller's array stays valid after
		        // the shared list is reused.
		        targets.Clear();
		        foreach (CompactArray<Warrior> row in warriors)
		        {
		            row.Foreach(delegate(Warrior warrior)
		            {
		                if ((owner.IsTargetValid(warrior) && owner.IsTargetInRoundRange(warrior, radius)))
		                {
		                    targets.Add(warrior);
		                }
		            });
		        }
		        
		        Warrior[] result = targets.ToArray();
		        return result;
		    }
		    
		    public Warrior GetRandomRoundWarrior(Warrior source, float range, bool includeBase)
		    {
		        Warrior owner = source;
		        float radius = range;
		        bool withBase = includeBase;
		        Warrior baseTarget = null;
		        targets.Clear();
		        foreach (CompactArray<Warrior> row in this.warriors)
		        {
		            row.Foreach(delegate(Warrior warrior)
		            {
		                if ((owner.IsTargetValid(warrior) && owner.IsTargetInRoundRange(warrior, radius)))
		                {
		                    // When includeBase is set, the base is held back and returned only if
		                    // no other warrior qualified. Without the flag, the base joins the
		                    // random pool like any other valid target.
		                    if (withBase && warrior.IsBase)
		                    {
		                        baseTarget = warrior;
		                        return;
		                    }
		                    
		                    targets.Add(warrior);
		                }
		            });
		        }
		        
		        return GetRandomTarget() ?? baseTarget;
		    }
		    
		    public Warrior GetRandomHero()
		    {
		        return GetRandomHero(null);
		    }
		    
		    public Warrior GetRandomHero(Warrior exclude)
		    {
		        Warrior excluded = exclude;
		        targets.Clear();
		        foreach (CompactArray<Warrior> row in warriors)
		        {
		            row.Foreach(delegate(Warrior warrior)
		            {
		                if (((warrior != excluded && warrior.IsHero) && warrior.IsAlive))
		                {
		                    targets.Add(warrior);
		                }
		            });
		        }
		        
		        return GetRandomTarget();
		    }
		    
		    /// <summary>
		    /// Picks from whatever the last query left in targets, using the battle's shared random
		    /// source for the index. It returns null on an empty list.
		    /// </summary>
		    private Warrior GetRandomTarget()
		    {
		        Warrior target = null;
		        int count = targets.Count;
		        if (count > 0)
		        {
		            target = targets[battleManager.Random.RandomInt(count)];
		        }
		        
		        return target;
		    }
		    
		    /// <summary>
		    /// Finds the living hero with the lowest CurrHp. On a tie, the first one met in row
		    /// order wins. It returns null if there is none.
		    /// </summary>
		    public Warrior GetWeakHero()
		    {
		        Warrior weakest = null;
		        foreach (CompactArray<Warrior> row in warriors)
		        {
		            row.Foreach(delegate(Warrior warrior)
		            {
		                if ((warrior.IsHero && warrior.IsAlive))
		                {
		                    if (weakest == null)
		                    {
		                        weakest = warrior;
		                    }
		                    else if (warrior.CurrHp < weakest.CurrHp)
		                    {
		                        weakest = warrior;
		                    }
		                }
		            });
		        }
		        
		        return weakest;
		    }
		    
		    /// <summary>
		    /// Returns a fresh array of living heroes. The overload below skips one given warrior.
		    /// </summary>
		    public Warrior[] GetAllHero()
		    {
		        targets.Clear();
		        foreach (CompactArray<Warrior> row in warriors)
		        {
		            row.Foreach(delegate(Warrior warrior)
		            {
		                if ((warrior.IsHero && warrior.IsAlive))
		                {
		                    targets.Add(warrior);
		                }
		            });
		        }
		        
		        return targets.ToArray();
		    }
		    
		    public Warrior[] GetAllHero(Warrior exclude)
		    {
		        Warrior excluded = exclude;
		        targets.Clear();
		        foreach (CompactArray<Warrior> row in warriors)
		        {
		            row.Foreach(delegate(Warrior warrior)
		            {
		                if ((((warrior != excluded && warrior.IsHero) && warrior.IsAlive)))
		                {
		                    targets.Add(warrior);
		                }
		            });
		        }
		        
		        return targets.ToArray();
		    }
		    
		    /// <summary>
		    /// A target must be alive, must not be the attacker's own army's base, and must not be
		    /// untargetable. Any base is also excluded when the spell's ExcludeBase is non-zero.
		    /// </summary>
		    public static bool IsPossibleTarget(Warrior attacker, Warrior target, SpellConfig spell)
		    {
		        return (((target.IsAlive && target != attacker.Army.baseWarrior) && target.CanBeTargeted) && (!(spell.ExcludeBase != 0 && target.IsBase)));
		    }
		    
		    /// <summary>
		    /// Among valid targets in this army that vertically overlap the attacker, it returns
		    /// the one at the smallest x distance. The aliveCount test returns null early when this
		    /// army has no counted fighters.
		    /// </summary>
		    public Warrior GetNearestFrontTarget(Warrior attacker, SpellConfig spell)
		    {
		        Warrior source = attacker;
		        SpellConfig config = spell;
		        if (aliveCount <= 0)
		        {
		            return null;
		        }
		        
		        float nearest = 0f;
		        Warrior result = null;
		        foreach (CompactArray<Warrior> row in warriors)
		        {
		            row.Foreach(delegate(Warrior warrior)
		            {
		                if (((source != warrior && IsPossibleTarget(source, warrior, config)) && source.IsYIntersect(warrior)))
		                {
		                    float distance = source.GetDistanceX(warrior);
		                    // Comparing against result == null, rather than seeding nearest, lets
		                    // the first match win regardless of its distance.
		                    if (result == null || distance < nearest)
		                    {
		                        result = warrior;
		                        nearest = distance;
		                    }
		                }
		            });
		        }
		        
		        return result;
		    }
		    
		    /// <summary>
		    /// Searches only the block list. config.radius is passed as the forward reach and
		    /// config.range as the vertical margin of IsInFrontArea.
		    /// </summary>
		    public Warrior[] GetFrontBlockTargets(Warrior attacker, SpellConfig spell, int count)
		    {
		        Warrior source = attacker;
		        SpellConfig config = spell;
		        if (blocks.IsEmpty)
		        {
		            return new Warrior[0];
		        }
		        
		        targets.Clear();
		        float range = config.radius;
		        float width = config.range;
		        blocks.Foreach(delegate(Warrior block)
		        {
		            if ((IsPossibleTarget(source, block, config) && IsInFrontArea(source, block, range, width)))
		            {
		                targets.Add(block);
		            }
		        });
		        // The candidates are narrowed by the spell's filter according to targetPriority
		        // and count.
		        return config.TargetFilter.Filter(source, targets, config.targetPriority, count);
		    }
		    
		    public Warrior[] GetFrontTargets(Warrior attacker, SpellConfig spell, int count)
		    {
		        Warrior source = attacker;
		        SpellConfig config = spell;
		        if (aliveCount <= 0)
		        {
		            return new Warrior[0];
		        }
		        
		        targets.Clear();
		        float range = config.radius;
		        float width = config.range;
		        foreach (CompactArray<Warrior> row in warriors)
		        {
		            row.Foreach(delegate(Warrior warrior)
		            {
		                if ((source != warrior && IsPossibleTarget(source, warrior, config)) && IsInFrontArea(source, warrior, range, width))
		                {
		                    targets.Add(warrior);
		                }
		            });
		        }
		        
		        Warrior[] result = config.TargetFilter.Filter(source, targets, config.targetPriority, count);
		        // When no ordinary target is in front, the search falls back to blocks in the
		        // attacker's EnemyArmy.
		        if (result.Length == 0)
		        {
		            return source.EnemyArmy.GetFrontBlockTargets(source, config, count);
		        }
		        else
		        {
		            return result;
		        }
		    }
		    
		    /// <summary>
		    /// In each row, ForeachBreak stops at the first valid warrior that overlaps the
		    /// attacker's vertical span, so each row gives at most one candidate. FillWarriors adds
		    /// placed warriors in comparer order, smallest column first.
		    /// </summary>
		    public Warrior[] GetMostFrontTargets(Warrior attacker, SpellConfig spell, int count)
		    {
		        Warrior source = attacker;
		        SpellConfig config = spell;
		        Army self = this;
		        if (aliveCount <= 0)
		        {
		            return new Warrior[0];
		        }
		        
		        targets.Clear();
		        float y = source.CurrY;
		        float height = source.inf_.Height;
		        foreach (CompactArray<Warrior> row in warriors)
		        {
		            row.ForeachBreak(delegate(Warrior warrior)
		            {
		                if (((source != warrior && IsPossibleTarget(source, warrior, config)) && warrior.IsYIntersect(y, height)))
		                {
		                    self.targets.Add(warrior);
		                    return true;
		                }
		                else
		                {
		                    return false;
		                }
		            });
		        }
		        
		        return config.TargetFilter.Filter(source, targets, config.targetPriority, count);
		    }
		    
		    /// <summary>
		    /// First it checks the vertical band: the attacker's span widened by width on both
		    /// sides must overlap the target strictly. For example, MinY 2, MinTgY 4 and width 1
		    /// give the band 1 to 5, which overlaps a target spanning 4.5 to 6. Then the target
		    /// must not be behind the attacker, and must lie within range of the attacker's facing
		    /// edge.
		    /// </summary>
		    public static bool IsInFrontArea(Warrior attacker, Warrior target, float range, float width)
		    {
		        float top = attacker.MinY - width;
		        float bottom = attacker.MinTgY + width;
		        if (top < target.MinTgY && bottom > target.MinY)
		        {
		            // A team_ of true faces increasing x, so it reaches forward from MinTgX. The
		            // other side faces decreasing x and reaches back from MinX.
		            if (attacker.team_)
		            {
		                return target.CurrX - attacker.CurrX >= 0f && attacker.MinTgX + range >= target.MinX;
		            }
		            else
		            {
		                return target.CurrX - attacker.CurrX <= 0f && attacker.MinX - range <= target.MinTgX;
		            }
		        }
		        else
		        {
		            return false;
		        }
		    }
		    
		    public static bool IsInRoundArea(Warrior attacker, Warrior target, float rangeX, float rangeY)
		    {
		        // The x reach is inclusive and the y reach exclusive, so a target exactly rangeY
		        // away vertically is outside.
		        return target.GetDistanceX(attacker) <= rangeX && target.GetDistanceY(attacker) < rangeY;
		    }
		    
		    public Warrior[] GetTraceRandomTargets(Warrior attacker, SpellConfig spell, int count)
		    {
		        Warrior source = attacker;
		        SpellConfig config = spell;
		        Army self = this;
		        if (aliveCount <= 0)
		        {
		            return new Warrior[0];
		        }
		        
		        targets.Clear();
		        foreach (CompactArray<Warrior> row in warriors)
		        {
		            row.Foreach(delegate(Warrior warrior)
		            {
		                if ((source != warrior && IsPossibleTarget(source, warrior, config)))
		                {
		                    self.targets.Add(warrior);
		                }
		            });
		        }
		        
		        return config.TargetFilter.Filter(source, targets, config.targetPriority, count);
		    }
		    
		    /// <summary>
		    /// Picks a spot on one random valid target through the spell's filter, and returns
		    /// true. Otherwise it falls back to a random x between this army's origin and the
		    /// enemy's, and a random y scaled by RowCount, and returns false.
		    /// </summary>
		    internal bool GetRandomSpellSpot(out float x, out float y, Warrior caster, SpellConfig spell)
		    {
		        Warrior[] found = GetTraceRandomTargets(caster, spell, 1);
		        if (found.Length > 0)
		        {
		            x = found[0].CurrX;
		            y = found[0].CurrY;
		            return true;
		        }
		        
		        float from = OriginX;
		        float to = enemyArmy.OriginX;
		        // This fallback reads enemyArmy, so the army must have been loaded with an enemy.
		        x = from + battleManager.Random.Random(to - from);
		        y = battleManager.Random.Random(battleManager.RowCount);
		        return false;
		    }
		    
		    /// <summary>
		    /// The area is centred on the attacker: config.radius bounds the x distance inclusively
		    /// and config.range bounds the y distance exclusively.
		    /// </summary>
		    internal Warrior[] GetRoundTargets(Warrior attacker, SpellConfig spell, int count)
		    {
		        Warrior source = attacker;
		        SpellConfig config = spell;
		        if (aliveCount <= 0)
		        {
		            return new Warrior[0];
		        }
		        
		        targets.Clear();
		        float rangeX = config.radius;
		        float rangeY = config.range;
		        foreach (CompactArray<Warrior> row in warriors)
		        {
		            row.Foreach(delegate(Warrior warrior)
		            {
		                if ((IsPossibleTarget(source, warrior, config) && IsInRoundArea(source, warrior, rangeX, rangeY)))
		                {
		                    targets.Add(warrior);
		                }
		            });
		        }
		        
		        return config.TargetFilter.Filter(source, targets, config.targetPriority, count);
		    }
		    
		    internal Warrior[] GetParabolaTargets(Warrior attacker, SpellConfig spell, int count)
		    {
		        float targetX;
		        float targetY;
		        Warrior source = attacker;
		        SpellConfig config = spell;
		        if (aliveCount <= 0)
		        {
		            return new Warrior[0];
		        }
		        
		        targets.Clear();
		        float rangeX = config.radius;
		        float rangeY = config.range;
		        // The spell config supplies the impact point for this attacker. Candidates are
		        // then measured from that point, not from the attacker.
		        config.GetAOETargetPosition(source, out targetX, out targetY);
		        foreach (CompactArray<Warrior> row in warriors)
		        {
		            row.Foreach(delegate(Warrior warrior)
		            {
		                if ((((IsPossibleTarget(source, warrior, config) && warrior.GetDistanceX(targetX) <= rangeX) && warrior.GetDistanceY(targetY) < rangeY)))
		                {
		                    targets.Add(warrior);
		                }
		            });
		        }
		        
		        return config.TargetFilter.Filter(source, targets, config.targetPriority, count);
		    }
		    
		    /// <summary>
		    /// Takes an explicit rectangle of full width and height around the centre, halves both
		    /// extents, and returns every valid warrior inside without applying the spell's target
		    /// filter.
		    /// </summary>
		    internal Warrior[] GetAOETargets(Warrior attacker, float centerX, float centerY, float width, float height, SpellConfig spell)
		    {
		        Warrior source = attacker;
		        SpellConfig config = spell;
		        float x = centerX;
		        float y = centerY;
		        Army self = this;
		        if (aliveCount <= 0)
		        {
		            return new Warrior[0];
		        }
		        
		        targets.Clear();
		        float halfWidth = width * 0.5f;
		        float halfHeight = height * 0.5f;
		        foreach (CompactArray<Warrior> row in warriors)
		        {
		            row.Foreach(delegate(Warrior warrior)
		            {
		                if ((((IsPossibleTarget(source, warrior, config) && warrior.GetDistanceX(x) <= halfWidth) && warrior.GetDistanceY(y) < halfHeight)))
		                {
		                    self.targets.Add(warrior);
		                }
		            });
		        }
		        
		        return targets.ToArray();
		    }
		    
		    /// <summary>
		    /// Only warriors flagged NeedWhole are recorded in DeadWarriors. Any halos they own are
		    /// also withdrawn from the army.
		    /// </summary>
		    public void AddToDead(Warrior warrior)
		    {
		        if (warrior.NeedWhole)
		        {
		            deadWarriors.Add(warrior.inf_);
		            RemoveHalo(warrior);
		        }
		    }
		    
		    /// <summary>
		    /// Returns the warrior when AddWarrior accepted it, after starting its fight and moving
		    /// it at its current speed. It returns null when the lane refused it.
		    /// </summary>
		    protected Warrior WalkInBattle(Warrior warrior)
		    {
		        if (AddWarrior(warrior, warrior.inf_.Row))
		        {
		            warrior.StartFight();
		            warrior.StartMove(warrior.CurrSpeed);
		            return warrior;
		        }
		        
		        return null;
		    }
		    
		    /// <summary>
		    /// Registers a warrior in a lane. Returns false when the lane is full, or when a
		    /// non-ghost would overlap a living own warrior in both axes.
		    /// </summary>
		    private bool AddWarrior(Warrior warrior, int lane)
		    {
		        int i;
		        Warrior other;
		        bool intersect;
		        Hero hero;
		        if (!warriors[lane].IsFull)
		        {
		            bool isGhost = warrior.HasGhost;
		            if (!isGhost)
		            {
		                // Each own row is scanned from its last entry backwards, skipping bases,
		                // ghosts and dead warriors. The first vertically overlapping warrior
		                // becomes the newcomer's front, and the scan moves on to the next row. A
		                // new base overlaps by definition, so it links behind the last living
		                // warrior of every row.
		                foreach (CompactArray<Warrior> row in warriors)
		                {
		                    for (i = row.Count - 1; i >= 0; i--)
		                    {
		                        other = row.Get(i);
		                        if ((!other.IsBase && !other.HasGhost))
		                        {
		                            if (other.IsAlive)
		                            {
		                                if (warrior.IsBase)
		                                {
		                                    intersect = true;
		                                }
		                                else
		                                {
		                                    intersect = warrior.IsYIntersect(other);
		                                    if ((intersect && warrior.IsXIntersect(other)))
		                                    {
		                                        // Front links made with earlier rows are undone
		                                        // before failing, so a rejected warrior leaves no
		                                        // relations behind.
		                                        warrior.RemoveFrontBackRelation();
		                                        return false;
		                                    }
		                                }
		                                
		                                if (intersect)
		                                {
		                                    warrior.AddFrontWarrior(other);
		                                    other.AddBackWarrior(warrior);
		                                    break;
		                                }
		                            }
		                        }
		                    }
		                }
		            }
		            
		            if (enemyArmy != null)
		            {
		                foreach (CompactArray<Warrior> enemyRow in enemyArmy.warriors)
		                {
		                    enemyRow.ForeachBreak(delegate(Warrior enemy)
		                    {
		                        // Ghosts skip enemy blocks and link only to other enemy warriors.
		                        if ((isGhost && enemy.IsBlock))
		                        {
		                            return false;
		                        }
		                        
		                        if (warrior.IsYIntersect(enemy))
		                        {
		                            // The link is mutual, so each side treats the other as its
		                            // front. The scan continues past an enemy base and stops at
		                            // the first other overlapping enemy in that row.
		                            warrior.AddFrontWarrior(enemy);
		                            enemy.AddFrontWarrior(warrior);
		                            if (enemy.IsBase)
		                            {
		                                return false;
		                            }
		                            else
		                            {
		                                return true;
		                            }
		                        }
		                        else
		                        {
		                            return false;
		                        }
		                    });
		                }
		            }
		            
		            if (halos != null)
		            {
		                // Army-wide halos already active are applied to every new arrival.
		                halos.Foreach(warrior.AddHalo);
		            }
		            
		            battleManager.FireAddWarrior(warrior);
		            if (warrior.IsHero)
		            {
		                hero = (Hero)(warrior);
		                // Newly added heroes take the current auto-spell setting, matching what
		                // SetAutoSpell pushed to existing heroes.
		                hero.spell_.isInCallFight = autoSpell;
		                heroes.Add(hero);
		            }
		            else if (warrior.IsBlock)
		            {
		                blocks.Add(warrior);
		            }
		            else if (warrior.IsBase)
		            {
		                baseWarrior = warrior;
		            }
		            
		            // The warrior is stored only after every link and registration above has been
		            // made. It then starts idle until its caller starts it fighting or moving.
		            warriors[lane].Add(warrior);
		            warrior.StartIdle();
		            return true;
		        }
		        
		        return false;
		    }
		    
		    /// <summary>
		    /// A pending entry may enter only if no other pending entry overlapping its rows has a
		    /// smaller start column, and the last non-ghost warrior of each lane is not still
		    /// blocking the entry zone in overlapping rows.
		    /// </summary>
		    private bool CanWalkIn(WarriorInfo info)
		    {
		        int startColumn;
		        if (isLeft)
		        {
		            // On the left, Column names the back edge of the warrior, so the start column
		            // is Column - width + 1. A width-2 warrior at Column 7 starts at 6.
		            startColumn = (info.Column - info.Config.width) + 1;
		        }
		        else
		        {
		            startColumn = info.Column;
		        }
		        
		        int column = startColumn;
		        int top = info.Row;
		        int bottom = top + info.Config.height;
		        foreach (CompactArray<WarriorInfo> pending in pendingWarriors)
		        {
		            for (int count = pending.Count, i = 0; i < count; i++)
		            {
		                WarriorInfo other = pending.Get(i);
		                if (info != other)
		                {
		                    int otherStartColumn;
		                    if (isLeft)
		                    {
		                        otherStartColumn = (other.Column - other.Config.width) + 1;
		                    }
		                    else
		                    {
		                        otherStartColumn = other.Column;
		                    }
		                    
		                    int otherColumn = otherStartColumn;
		                    if (column > otherColumn)
		                    {
		                        int otherBottom = other.Row + other.Config.height;
		                        // Overlap test on half-open row ranges: rows 2 to 4 (exclusive)
		                        // and 3 to 5 overlap, while 2 to 4 and 4 to 6 do not.
		                        if ((top < otherBottom && bottom > other.Row))
		                        {
		                            return false;
		                        }
		                    }
		                    else
		                    {
		                        // The queues are sorted ascending by comparer, so once an entry
		                        // starts at or beyond this column, no later entry in the same
		                        // queue can block it.
		                        break;
		                    }
		                }
		            }
		        }
		        
		        foreach (CompactArray<Warrior> row in warriors)
		        {
		            // Only the last non-ghost in each lane is inspected, and the break after it
		            // ends that lane's scan.
		            for (int i = row.Count - 1; i >= 0; i--)
		            {
		                Warrior warrior = row.Get(i);
		                if (!warrior.HasGhost)
		                {
		                    if (!warrior.IsBase && IsBlockedPending(warrior))
		                    {
		                        float y = info.Y;
		                        if (warrior.IsYIntersect(y, info.Height))
		                        {
		                            return false;
		                        }
		                    }
		                    
		                    break;
		                }
		            }
		        }
		        
		        return true;
		    }
		    
		    /// <summary>
		    /// True while the warrior still reaches across originX into the walk-in zone.
		    /// </summary>
		    private bool IsBlockedPending(Warrior warrior)
		    {
		        if (isLeft)
		        {
		            return warrior.MinX <= originX;
		        }
		        else
		        {
		            return warrior.MinTgX >= originX;
		        }
		    }
		    
		    /// <summary>
		    /// True once the warrior's leading edge has crossed originX toward the enemy.
		    /// </summary>
		    internal bool IsWalkedIn(Warrior warrior)
		    {
		        if (isLeft)
		        {
		            return warrior.MinTgX > originX;
		        }
		        else
		        {
		            return warrior.MinX < originX;
		        }
		    }
		    
		    /// <summary>
		    /// Progress of a walk-in from its spawn point: 0 when the warrior sits one unit outside
		    /// originX, as Update places it, and 1 when its edge reaches originX. For a left
		    /// warrior with MinTgX = originX - 0.5, it returns 0.5.
		    /// </summary>
		    internal float WalkingProcess(Warrior warrior)
		    {
		        if (isLeft)
		        {
		            return 1f - ((originX - warrior.MinTgX)) / 1f;
		        }
		        else
		        {
		            return 1f - ((warrior.MinX - originX)) / 1f;
		        }
		    }
		    
		    internal void SetAutoSpell(bool enabled)
		    {
		        bool value = enabled;
		        autoSpell = value;
		        heroes.Foreach(delegate(Hero hero)
		        {
		            hero.spell_.isInCallFight = value;
		        });
		    }
		    
		    /// <summary>
		    /// The halos array is created lazily. A halo already held is ignored, so it is never
		    /// applied twice.
		    /// </summary>
		    internal void AddHalo(Halo halo)
		    {
		        Halo added = halo;
		        if (halos == null)
		        {
		            halos = new CompactArray<Halo>();
		        }
		        
		        if (halos.Contains(added))
		        {
		            return;
		        }
		        
		        foreach (CompactArray<Warrior> row in warriors)
		        {
		            row.Foreach(delegate(Warrior warrior)
		            {
		                if (warrior.IsAlive)
		                {
		                    warrior.AddHalo(added);
		                }
		            });
		        }
		        
		        // Stored after applying it, so AddWarrior gives the halo to warriors that arrive
		        // later.
		        halos.Add(added);
		    }
		    
		    /// <summary>
		    /// Removes only the halos whose owner and effect config both match. Each is withdrawn
		    /// from all living warriors before its slot is cleared, and the array is compacted
		    /// after the loop.
		    /// </summary>
		    internal void RemoveHalo(Warrior owner, EffectConfig effect)
		    {
		        Warrior haloOwner = owner;
		        EffectConfig haloEffect = effect;
		        if (halos != null)
		        {
		            halos.Foreach(delegate(Halo halo, int index)
		            {
		                if ((halo.getOwner() == haloOwner && halo.getEffectConfig() == haloEffect))
		                {
		                    RemoveHalo(halo);
		                    halos.SetNull(index);
		                }
		            });
		            halos.Compact();
		        }
		    }
		    
		    /// <summary>
		    /// Same as the overload above, but it drops every halo owned by the warrior, whatever
		    /// its effect.
		    /// </summary>
		    private void RemoveHalo(Warrior owner)
		    {
		        Warrior haloOwner = owner;
		        if (halos != null)
		        {
		            halos.Foreach(delegate(Halo halo, int index)
		            {
		                if (halo.getOwner() == haloOwner)
		                {
		                    RemoveHalo(halo);
		                    halos.SetNull(index);
		                }
		            });
		            halos.Compact();
		        }
		    }
		    
		    /// <summary>
		    /// Withdraws one halo from each living warrior. The halos array itself is updated by
		    /// the callers.
		    /// </summary>
		    private void RemoveHalo(Halo halo)
		    {
		        Halo removed = halo;
		        foreach (CompactArray<Warrior> row in warriors)
		        {
		            row.Foreach(delegate(Warrior warrior)
		            {
		                if (warrior.IsAlive)
		                {
		                    warrior.RemoveHalo(removed);
		                }
		            });
		        }
		    }
		    
		    private static CompactArray<Warrior>[] CreateWarriorArrays(int rowCount, int capacity)
		    {
		        CompactArray<Warrior>[] result = new CompactArray<Warrior>[rowCount];
		        for (int i = 0; i < result.Length; i++)
		        {
		            result[i] = new CompactArray<Warrior>(capacity);
		        }
		        return result;
		    }
		    
		    /// <summary>
		    /// Pending queues get the default CompactArray size. Only the lanes are sized from the
		    /// grid.
		    /// </summary>
		    private static CompactArray<WarriorInfo>[] CreateWarriorArrays(int rowCount)
		    {
		        CompactArray<WarriorInfo>[] result = new CompactArray<WarriorInfo>[rowCount];
		        for (int i = 0; i < result.Length; i++)
		        {
		            result[i] = new CompactArray<WarriorInfo>();
		        }
		        
		        return result;
		    }
		    
		    private void FillWarriors(IEnumerable<WarriorInfo> infos)
		    {
		        if (infos != null)
		        {
		            List<WarriorInfo> placed = new List<WarriorInfo>();
		            foreach (WarriorInfo info in infos)
		            {
		                // The base is forced to column ColumnCount, one step behind the last grid
		                // column, at row 0, one column wide and as tall as the whole grid. These
		                // values are written into its config object.
		                if (info.IsBase)
		                {
		                    info.Column = battleManager.ColumnCount;
		                    info.Row = 0;
		                    info.Config.width = 1;
		                    info.Config.height = battleManager.RowCount;
		                    placed.Add(info);
		                }
		                else if (info.Column < battleManager.ColumnCount)
		                {
		                    placed.Add(info);
		                }
		                else
		                {
		                    pendingWarriors[info.Row].Add(info);
		                    hasPending = true;
		                }
		            }
		            
		            // Sorting front edge first means AddWarrior links each later warrior behind
		            // ones already placed. The queues are sorted too, for CanWalkIn and for the
		            // head-of-queue order in Update.
		            placed.Sort(comparer);
		            foreach (CompactArray<WarriorInfo> pending in pendingWarriors)
		            {
		                pending.Sort(comparer);
		            }
		            
		            foreach (WarriorInfo info in placed)
		            {
		                Warrior warrior = CreateWarrior(info, false);
		                // The result is not checked, so a warrior AddWarrior rejects is not added
		                // to any lane.
		                AddWarrior(warrior, info.Row);
		            }
		        }
		    }
		    
		    private Warrior CreateWarrior(WarriorInfo info, bool isGhost)
		    {
		        // Every warrior, ghosts included, takes a fresh id from the battle manager and is
		        // positioned from its info's grid coordinates.
		        Warrior warrior = ArmyHelper.CreateWarrior(info, armyInfo, battleManager.AllocateWarriorId(), isGhost);
		        warrior.Army = this;
		        SetWarriorPosition(warrior, info.Column, info.Row);
		        return warrior;
		    }
		    
		    private class CompareWarriorInfo : IComparer<WarriorInfo>
		    {
		        private bool isLeft;
		        public CompareWarriorInfo(bool isLeft)
		        {
		            this.isLeft = isLeft;
		        }
		        
		        /// <summary>
		        /// Ascending by front edge. On the left it uses Column - Width, for example Column
		        /// 5 and Width 2 give 3, which sorts before Column 4 and Width 1 at 3 only by input
		        /// order. On the right it uses Column alone.
		        /// </summary>
		        public int Compare(WarriorInfo a, WarriorInfo b)
		        {
		            if (isLeft)
		            {
		                return (a.Column - a.Width) - ((b.Column - b.Width));
		            }
		            else
		            {
		                return a.Column - b.Column;
		            }
		        }
		    }
		    
		    private enum State
		    {
		        Fighting,
		        Win,
		        Lose
		    }
		}
}
