/*
 * Exercises the battle engine without the client. The static constructor loads a small hand-built
 * config (Rows.Conf) into the engine's process-wide tables. ArmyOf builds armies from (type,
 * level, column, row) tuples. The nested Fight class drives one BattleManager frame by frame,
 * counting finishes and freezes and logging every hp change. The tests compare outcomes, replays
 * from memory and after a protobuf round trip, power-rank sums, target rules and exact damage
 * figures. Each fight gets a fresh manager, but all of them read the one config, which is loaded
 * before any test in the class runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using com.zenmera.highlord;
using com.zenmera.highlordserver.proto.config;
using ProtoBuf;
using VALRORIO;
using VALRORIO.Configs;
using VALRORIO.Data;
using VALRORIO.Highlord;
using Xunit;

namespace LittleEmpire2.Tests
{
    /// <summary>
    /// The battle engine as the game joins it: config rows go through ConfigsLoader.Load (as
    /// ConfigureMgr does), armies are fought on a BattleManager driven the way Battle3DState
    /// drives it (PrepareFight or PrepareReplay, Fight, Update each frame until OnFinish), and
    /// playbacks are stored the way DataSysPlayBackData stores them.
    /// </summary>
    public class BattleTests
    {
        // Skills
        const int Melee = 1001, Bow = 1002, Blast = 1003, Rage = 1004;
        /// <summary>
        /// Strike, Sunder and Mend exist only for the damage, effect and healing tests; Rows.Conf
        /// gives their rows extra fields beyond the shared Skill helper.
        /// </summary>
        const int Strike = 1011, Sunder = 1012, Mend = 1013;
        // Units
        const int Footman = 101, Archer = 102, Knight = 201;
        /// <summary>
        /// These soldier types exist only for the targeting, damage and effect tests. Knight is the
        /// only hero type, and ArmyOf turns it into a HeroInfo.
        /// </summary>
        const int Striker = 111, Crusher = 112, Dummy = 113, Wallrock = 114, Sunderer = 115, Healer = 116;

        static BattleTests()
        {
            // The engine's tables are process-wide, so they are loaded once from one set of rows.
            new ConfigsLoader().Load(Rows.Conf());
        }

        [Fact]
        public void StrongerLeftArmyWinsAndWeakerLeftArmyLoses()
        {
            // Each army fights once on each side at 1/60 s a call, so the same pair is checked as
            // a win from the left and as a loss from the left.
            Fight strong = Fight.Start(StrongArmy(), WeakArmy()).Run(1f / 60f);
            Fight weak = Fight.Start(WeakArmy(), StrongArmy()).Run(1f / 60f);

            Assert.Equal(1, strong.Finishes);
            Assert.True(strong.Manager.result.Win);
            Assert.False(strong.Manager.result.Jumped);
            // The loser's units all died.
            Assert.Equal(new[] { Footman, Footman, Archer }, strong.Manager.result.DeathWarriorRight.Select(w => w.libId).OrderBy(i => i));

            Assert.Equal(1, weak.Finishes);
            Assert.False(weak.Manager.result.Win);
            Assert.Equal(BattleResult.FightResultType.lose, weak.Manager.result.Result);
            Assert.Equal(3, weak.Manager.result.DeathWarriorLeft.Count);
        }

        [Fact]
        public void SameSeedGivesSameBattleAndAnotherSeedAnother()
        {
            Fight original = Fight.Start(EvenArmy(), EvenArmy()).Run(1f / 60f);
            // The playback is taken from the finished battle and then replayed on a new manager.
            Playback playback = original.Manager.GetPlayback();

            // Replayed from its seed on a fresh manager, at another frame rate (battle speed-up).
            Fight again = Fight.Replay(playback).Run(0.07f);
            // Frame must match even though dt is 0.07 here and 1/60 in the original, so the frame
            // count is expected not to depend on the step size.
            Assert.Equal(original.Manager.result.Win, again.Manager.result.Win);
            Assert.Equal(original.Manager.Frame, again.Manager.Frame);
            Assert.Equal(original.Digest(), again.Digest());

            // Only the seed changes, and the digest must change with it.
            playback.mSeed++;
            Fight reseeded = Fight.Replay(playback).Run(1f / 60f);
            Assert.NotEqual(original.Digest(), reseeded.Digest());
        }

        [Fact]
        public void StoredPlaybackWithPlayerInputReplaysToTheSameEnd()
        {
            // The player taps the left hero's Blast once its energy is full (the battle freezes
            // while a left hero casts).
            Fight original = Fight.Start(EvenArmy(), EvenArmy())
                .Run(1f / 60f, 20000, 250, f => ((Hero)f.Left(Knight)).PostTapSpell(Blast));
            Assert.Equal(1, original.Freezes);

            // Encoded and written with a length prefix as SavePlayBackData does, read back as
            // LoadPlayBackData does.
            var serializer = new ProtobufSerializer();
            var stream = new MemoryStream();
            // SerializeWithLengthPrefix with Base128 and field number 0 writes a varint length and
            // then the message. DeserializeItems with the same style reads items until the stream
            // ends, and Single checks that exactly one came back. ToArray copies the written bytes
            // into a new stream that starts at position 0, so the read begins at the start.
            serializer.SerializeWithLengthPrefix(stream, PlaybackUtils.Encode(original.Manager.GetPlayback()), typeof(PlaybackData), PrefixStyle.Base128, 0);
            PlaybackData stored = serializer.DeserializeItems<PlaybackData>(new MemoryStream(stream.ToArray()), PrefixStyle.Base128, 0).Single();

            Fight replay = Fight.Replay(PlaybackUtils.Decode(stored)).Run(1f / 60f);
            Assert.Equal(original.Manager.result.Win, replay.Manager.result.Win);
            Assert.Equal(original.Manager.Frame, replay.Manager.Frame);
            // Equal freeze counts show that the recorded tap was replayed, not just the seed.
            Assert.Equal(original.Freezes, replay.Freezes);
            Assert.Equal(original.Manager.result.DeathWarriorLeft.Count, replay.Manager.result.DeathWarriorLeft.Count);
            Assert.Equal(original.Manager.result.DeathWarriorRight.Count, replay.Manager.result.DeathWarriorRight.Count);
            Assert.Equal(original.Digest(), replay.Digest());
        }

        [Fact]
        public void PowerRankAddsSoldierLevelsAndHeroScores()
        {
            // Footman level 2 scores its third level's 12; the hero 100 base + 3 per level.
            Assert.Equal(3 * 12 + 100 + 3 * 5, PowerRankManager.Instance.Compute(StrongArmy()));
            // Footman and archer at level 0 score 10 each.
            Assert.Equal(10 + 10 + 10, PowerRankManager.Instance.Compute(WeakArmy()));
        }

        [Fact]
        public void OnlyLivingEnemiesAndTheEnemyWallAreTargets()
        {
            Fight fight = Fight.Start(ArmyOf((Footman, 0, 0, 0)), ArmyOf((Footman, 0, 0, 0)));
            Warrior mine = fight.Left(Footman), theirs = fight.Right(Footman);
            Warrior myWall = fight.Warriors.Single(w => w.IsBase && w.Army.IsLeft);
            Warrior theirWall = fight.Warriors.Single(w => w.IsBase && !w.Army.IsLeft);
            SpellConfig melee = ConfigsManager.Instance.GetSpellConfig(Melee, 0);
            // A hand-built copy of the melee spell with ExcludeBase = 1 must skip walls but still
            // reach units.
            SpellConfig sparesWalls = new SpellConfig(Melee, 0) { ExcludeBase = 1 };

            Assert.True(Army.IsPossibleTarget(mine, theirs, melee));
            Assert.True(Army.IsPossibleTarget(mine, theirWall, melee));
            Assert.False(Army.IsPossibleTarget(mine, myWall, melee));
            Assert.False(Army.IsPossibleTarget(mine, theirWall, sparesWalls));
            Assert.True(Army.IsPossibleTarget(mine, theirs, sparesWalls));

            fight.Run(1f / 60f);
            // The footman of the losing side must no longer be targetable by the other side's
            // footman once the battle has ended.
            Warrior loser = fight.Manager.result.Win ? theirs : mine;
            Assert.False(Army.IsPossibleTarget(fight.Manager.result.Win ? mine : theirs, loser, melee));
        }

        [Fact]
        public void DamageSpellsHitOnlyTheOtherSideAndHealingOnlyTheOwn()
        {
            var hits = new List<(Warrior source, Warrior target, int spell, float delta)>();
            // Healers stand in column 2, behind the others, and Mend picks a random target from
            // its own side.
            Fight fight = Fight.Start(
                ArmyOf((Footman, 1, 0, 0), (Archer, 1, 1, 2), (Healer, 0, 2, 1), (Healer, 0, 2, 3)),
                ArmyOf((Footman, 1, 0, 1), (Archer, 1, 1, 3), (Healer, 0, 2, 2)));
            foreach (Warrior w in fight.Warriors)
            {
                // The handler records the warrior it is attached to as the target, because the
                // event reports only the source, spell, delta and type.
                Warrior target = w;
                w.OnDeltaHp += (source, spell, delta, type) => hits.Add((source, target, spell, delta));
            }
            fight.Run(1f / 60f);

            // Hits are split by spell id, so the wallrock's bleed and any other changes are left
            // out of both lists.
            var damage = hits.Where(h => h.spell == Melee || h.spell == Bow).ToList();
            var healing = hits.Where(h => h.spell == Mend).ToList();
            Assert.Contains(damage, h => h.delta < 0);
            Assert.Contains(healing, h => h.delta > 0);
            Assert.All(damage, h => Assert.NotEqual(h.source.Army.IsLeft, h.target.Army.IsLeft));
            Assert.All(healing, h => Assert.Equal(h.source.Army.IsLeft, h.target.Army.IsLeft));
            Assert.All(healing, h => Assert.True(h.delta >= 0));
        }

        [Fact]
        public void HitDamageIsAttackTimesRatePlusPowerLessArmourAndCriticalsScaleIt()
        {
            // Strike: 1.5 x attack 30 + 7 = 52 physical. The dummy has armour 5 (and 50 magic
            // armour, which a physical hit ignores); the crusher always crits (its critical beats
            // the dummy's tenacity) and its violence 0.5 scales what is left by 1.5; the
            // wallrock's armour 100 leaves nothing, and no hit heals.
            var hits = new List<(int source, int target, float delta)>();
            Fight fight = Fight.Start(
                ArmyOf((Striker, 0, 0, 0), (Crusher, 0, 0, 2), (Striker, 0, 0, 4)),
                ArmyOf((Dummy, 0, 0, 0), (Dummy, 0, 0, 2), (Wallrock, 0, 0, 4)));
            foreach (Warrior w in fight.Warriors)
            {
                Warrior target = w;
                w.OnDeltaHp += (source, spell, delta, type) => { if (spell == Strike) hits.Add((source.TypeID, target.TypeID, delta)); };
            }
            // 300 frames are enough for repeated hits; none of these armies is expected to finish.
            fight.Run(1f / 60f, 300);

            // −(52 − 5) = −47. A single distinct value means every striker hit on a dummy dealt
            // the same amount, with no crit.
            Assert.Equal(new[] { -47f }, hits.Where(h => h.source == Striker && h.target == Dummy).Select(h => h.delta).Distinct());
            // (52 − 5) × 1.5 = 70.5, so every crusher hit on a dummy crits.
            Assert.Equal(new[] { -70.5f }, hits.Where(h => h.source == Crusher && h.target == Dummy).Select(h => h.delta).Distinct());
            // Math.Abs folds −0 and 0 together, so a zero hit matches however its sign comes out.
            Assert.Equal(new[] { 0f }, hits.Where(h => h.source == Striker && h.target == Wallrock).Select(h => Math.Abs(h.delta)).Distinct());
        }

        [Fact]
        public void TimedEffectAppliesToTheHitAndExpiresAfterItsTimeWhileUntimedOneStays()
        {
            // Sunder lowers the target's armour by 4 for 0.5 s, then hits it: 30 - (5 - 4) = 29.
            var deltas = new List<float>();
            var added = new List<int>();
            var removed = new List<int>();
            // The knight is there for its passive Rage; the sunderer at the front hits the single
            // dummy.
            Fight fight = Fight.Start(ArmyOf((Sunderer, 0, 0, 0), (Knight, 5, 2, 3)), ArmyOf((Dummy, 0, 0, 0)));
            Warrior dummy = fight.Right(Dummy);
            dummy.OnDeltaHp += (source, spell, delta, type) => { if (spell == Sunder) deltas.Add(delta); };
            dummy.OnAddEffect += (source, type) => { if (type == AbilityType.physicalArmor) added.Add(fight.Manager.Frame); };
            dummy.OnRemoveEffect += type => { if (type == AbilityType.physicalArmor) removed.Add(fight.Manager.Frame); };
            Warrior hero = fight.Left(Knight);
            // The Attack check below expects Rage's 20 to be on already after Fight() and before
            // any Update; Run calls Fight() again before stepping.
            fight.Manager.Fight();
            // The hero's passive Rage adds 20 attack with no time: it holds from the start ...
            Assert.Equal(70 + 4 * 5 + 20, hero.Attack);

            fight.Run(1f / 60f, 300);

            Assert.True(added.Count >= 2);
            // Damage rate 1 × attack 30 = 30, less armour 5 − 4 = 1, gives −29 on every sunder
            // hit.
            Assert.Equal(new[] { -29f }, deltas.Distinct());
            // ... each sunder is gone 0.5 s (25 frames) after it came, before the next one (the
            // last may still be on).
            Assert.InRange(removed.Count, added.Count - 1, added.Count);
            // Zip pairs each add with the removal that follows it. 25 frames for 0.5 s, with one
            // frame of slack, is the window the test allows.
            Assert.All(added.Zip(removed, (a, r) => r - a), gap => Assert.InRange(gap, 25, 26));
            // ... and the passive still holds.
            Assert.Equal(70 + 4 * 5 + 20, hero.Attack);
        }

        static ArmyInfo StrongArmy()
        {
            return ArmyOf((Footman, 2, 0, 0), (Footman, 2, 0, 2), (Footman, 2, 0, 4), (Knight, 5, 1, 3));
        }

        static ArmyInfo WeakArmy()
        {
            return ArmyOf((Footman, 0, 0, 1), (Footman, 0, 0, 3), (Archer, 0, 1, 2));
        }

        static ArmyInfo EvenArmy()
        {
            return ArmyOf((Footman, 1, 0, 0), (Archer, 1, 1, 1), (Knight, 3, 0, 2), (Archer, 1, 1, 3), (Footman, 1, 0, 4));
        }

        /// <summary>
        /// An army behind a wall of 3000 hp, each unit (type, level, column, row); column 0 is
        /// the front.
        /// </summary>
        static ArmyInfo ArmyOf(params (int type, int level, int column, int row)[] units)
        {
            // Every army gets the 3000-hp wall and Knight in its third argument, whether or not
            // its units include a knight.
            ArmyInfo army = new ArmyInfo(3000, null, new int[] { Knight });
            foreach (var u in units)
            {
                // Tuples of type Knight become HeroInfo and all others come from
                // WarriorInfo.Create; both take the level and the column and row.
                army.AddWarrior(u.type == Knight ? new HeroInfo(Knight, u.level, 0, u.column, u.row) : WarriorInfo.Create(u.type, u.level, 0, u.column, u.row));
            }
            return army;
        }

        /// <summary>
        /// One battle on a manager built as Battle3DState builds it, with what its listeners see.
        /// </summary>
        sealed class Fight
        {
            /// <summary>
            /// A new manager for each Fight keeps battles apart; only the engine's config tables
            /// are shared.
            /// </summary>
            public readonly BattleManager Manager = new BattleManager(0.62f, 6, 5, 2, 0, 0);
            public readonly List<Warrior> Warriors = new List<Warrior>();
            public int Finishes;
            public int Freezes;
            readonly StringBuilder hpChanges = new StringBuilder();

            Fight()
            {
                // The handlers are attached in the constructor so that they are in place before
                // Start or Replay prepares the battle and adds warriors. Each warrior is both
                // collected and hooked into the hp log.
                Manager.OnAddWarrior += w =>
                {
                    Warriors.Add(w);
                    // Each entry is frame:warrior:spell:delta. The round-trip "R" format and the
                    // invariant culture make the text exact and the same on any machine, so
                    // digests can be compared as strings.
                    w.OnDeltaHp += (source, info, delta, type) => hpChanges.AppendFormat(CultureInfo.InvariantCulture, "{0}:{1}:{2}:{3:R};", Manager.Frame, w.Info, info, delta);
                };
                Manager.OnFinish += () => Finishes++;
                Manager.OnFreezingStart += () => Freezes++;
            }

            public static Fight Start(ArmyInfo left, ArmyInfo right)
            {
                Fight fight = new Fight();
                fight.Manager.PrepareFight(left, right, BattleMode.PVE);
                return fight;
            }

            public static Fight Replay(Playback playback)
            {
                Fight fight = new Fight();
                fight.Manager.PrepareReplay(playback, false);
                return fight;
            }

            public Warrior Left(int type)
            {
                // First throws if no warrior of that type is on the left, so callers must put one
                // there.
                return Warriors.First(w => w.TypeID == type && w.Army.IsLeft);
            }

            public Warrior Right(int type)
            {
                return Warriors.First(w => w.TypeID == type && !w.Army.IsLeft);
            }

            /// <summary>
            /// Fights until the battle finishes (or for maxFrames frames), dt seconds a call;
            /// input runs once the battle has reached frame inputAt.
            /// </summary>
            public Fight Run(float dt, int maxFrames = 20000, int inputAt = 0, Action<Fight> input = null)
            {
                Manager.Fight();
                // The limit is checked against the manager's own frame count, not against loop
                // passes, so a large dt can move past maxFrames in fewer calls.
                while (Finishes == 0 && Manager.Frame < maxFrames)
                {
                    Manager.Update(dt);
                    // The input fires on the first update at or after inputAt, and clearing it
                    // afterwards makes it run only once.
                    if (input != null && Manager.Frame >= inputAt)
                    {
                        input(this);
                        input = null;
                    }
                }
                return this;
            }

            /// <summary>
            /// Every unit's id, type, state, hp and place at the end, after every hp change with
            /// its frame.
            /// </summary>
            public string Digest()
            {
                // The digest starts with the hp log and ends with each warrior's final state, so
                // two battles match only if every hp change came on the same frame with the same
                // value and they ended alike.
                StringBuilder sb = new StringBuilder(hpChanges.ToString());
                foreach (Warrior w in Warriors)
                {
                    sb.AppendFormat(CultureInfo.InvariantCulture, "{0}:{1}:{2}:{3:R}:{4:R}:{5:R};", w.Info, w.TypeID, w.CurrState, w.CurrHp, w.StartXWorld, w.StartZWorld);
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// The config rows the tests need, as the game config carries them.
        /// </summary>
        static class Rows
        {
            public static PBConf Conf()
            {
                PBConf conf = new PBConf();
                conf.attrMapping = new PBAttrMappingConf();
                // Chances in ten-thousandths: critical 500 reads as 2.0, tenacity 500 as 1.0.
                conf.attrMapping.value.AddRange(new float[] { 0, 20000 });
                conf.attrMapping.shoot.AddRange(new float[] { 0, 1000 });
                conf.attrMapping.dodge.AddRange(new float[] { 0, 1000 });
                conf.attrMapping.critical.AddRange(new float[] { 0, 500 });
                conf.attrMapping.tenacity.AddRange(new float[] { 0, 1000 });
                // heroBase and heroLvF are the hero terms in the power-rank sum: 100 + 3 × level.
                conf.powerRankConf = new PBPowerRankConf { heroBase = 100, heroLvF = 3 };

                // The Skill arguments after the position are cooldown, range (affectWidth),
                // projectile speed and energy cost. Melee has a 0.3 range and no projectile speed.
                conf.skillConf.Add(Skill(Melee, PBTriggerType.attackToLaunch, PBSpellExecuteType.trace, PBTargetPosition.front, 1.0f, 0.3f, 0, 0, Damage(1, 0, 0)));
                conf.skillConf.Add(Skill(Bow, PBTriggerType.attackToLaunch, PBSpellExecuteType.trace, PBTargetPosition.front, 1.5f, 6f, 8f, 0, Damage(1, 0, 0)));
                // Blast is cast by a tap, hits an area, costs 100 energy and deals 2 × attack +
                // 40. The hero holds at most 100 and restores 25 a second, so the cost can be paid
                // after 4 s of restoring.
                conf.skillConf.Add(Skill(Blast, PBTriggerType.tapToLaunch, PBSpellExecuteType.aoe, PBTargetPosition.front, 1f, 3f, 0, 100, Damage(2, 0, 40)));
                // Rage changes the holder's own attack by +20 with time 0; the effect test expects
                // that to last the whole battle.
                conf.skillConf.Add(Skill(Rage, PBTriggerType.passive, PBSpellExecuteType.trace, PBTargetPosition.front, 0, 0, 0, 0, ChangeAttr(PBSkillEffectConf.PBTargetSelector.self, PBAbilityType.attack, 20, 0)));
                PBSkillConf strike = Skill(Strike, PBTriggerType.attackToLaunch, PBSpellExecuteType.trace, PBTargetPosition.front, 1.0f, 0.3f, 0, 0, Damage(1.5, 0, 7));
                strike.attackTypeEnum = PBAttackType.physical;
                strike.levelConfs[0].extraShoot = 1; // never misses
                conf.skillConf.Add(strike);
                PBSkillConf sunder = Skill(Sunder, PBTriggerType.attackToLaunch, PBSpellExecuteType.trace, PBTargetPosition.front, 1.0f, 0.3f, 0, 0,
                    ChangeAttr(PBSkillEffectConf.PBTargetSelector.target, PBAbilityType.physicalArmor, -4, 0.5), Damage(1, 0, 0));
                sunder.levelConfs[0].extraShoot = 1;
                conf.skillConf.Add(sunder);
                // Mend deals no damage: it heals a flat 15, and its target group is changed to its
                // own side after Skill has set it to the enemy.
                PBSkillConf mend = Skill(Mend, PBTriggerType.attackToLaunch, PBSpellExecuteType.trace, PBTargetPosition.random, 1.0f, 0, 0, 0, Heal(0, 0, 15));
                mend.targetGroupEnum = PBTargetGroup.self;
                conf.skillConf.Add(mend);

                // The three powerRanks give footmen and archers levels 0 to 2; the test units
                // after them get one figure, so they are only used at level 0.
                conf.warriorConf.Add(Soldier(Footman, 300, 30, 5, Melee, 10, 11, 12));
                conf.warriorConf.Add(Soldier(Archer, 200, 25, 2, Bow, 10, 11, 12));
                conf.warriorConf.Add(Soldier(Striker, 100000, 30, 0, Strike, 1));
                PBWarriorConf crusher = Soldier(Crusher, 100000, 30, 0, Strike, 1);
                crusher.baseCritical = 500;
                crusher.baseViolence = 0.5f;
                conf.warriorConf.Add(crusher);
                PBWarriorConf dummy = Soldier(Dummy, 100000, 0, 5, 0, 1);
                dummy.warriorLevel[0].magicArmor = 50;
                // Tenacity 500 is set so that crits are expected only from the crusher, whose
                // critical is 500.
                dummy.baseTenacity = 500; // no crit but the crusher's
                conf.warriorConf.Add(dummy);
                PBWarriorConf wallrock = Soldier(Wallrock, 100000, 0, 100, 0, 1);
                wallrock.baseTenacity = 500;
                wallrock.baseHpPerSecond = -100; // bleeds, so a hit that healed would show
                conf.warriorConf.Add(wallrock);
                conf.warriorConf.Add(Soldier(Sunderer, 100000, 30, 0, Sunder, 1));
                conf.warriorConf.Add(Soldier(Healer, 150, 10, 0, Mend, 1));

                PBWarriorConf hero = new PBWarriorConf { gid = Knight, category = PBWarriorCategory.hero, width = 1, height = 1, moveSpeed = 1.2f };
                hero.hero = new PBHeroConf { upgrade = 0, baseHp = 1200, hpGrow = 40, baseAttack = 70, attackGrow = 4, basePhysicalArmor = 10, maxEnergy = 100, energyRestorePerSec = 25 };
                conf.warriorConf.Add(hero);
                // passiveSkill is filled with two (skill, level) pairs: Blast and Rage, both at
                // level 0.
                PBHeroSkillConf heroSkill = new PBHeroSkillConf { gid = Knight, maxStar = 0, skill0 = Melee, skill0Lv = 0 };
                heroSkill.passiveSkill.AddRange(new int[] { Blast, 0, Rage, 0 });
                conf.heroSkillConf.Add(heroSkill);
                return conf;
            }

            static PBSkillConf Skill(int gid, PBTriggerType trigger, PBSpellExecuteType exec, PBTargetPosition position, float cooldown, float range, float flySpeed, int energy, params PBSkillEffectConf[] effects)
            {
                // Every skill starts with the enemy as its target group, a trigger chance of 1, a
                // 0.3 s hit time within a 0.6 s attack, and a single level.
                PBSkillConf s = new PBSkillConf
                {
                    gid = gid, triggerTypeEnum = trigger, spellExecuteTypeEnum = exec, targetPositionEnum = position, targetGroupEnum = PBTargetGroup.enemy,
                    cooldown = cooldown, triggerPossibility = 1, weaponSpeed = flySpeed, attackDoTime = 0.3f, attackTotalTime = 0.6f, energeCost = energy,
                };
                PBSkillLevelConf level = new PBSkillLevelConf { affectWidth = range, affectHeight = 0.5f, weaponsCount = 1 };
                level.effects.AddRange(effects);
                s.levelConfs.Add(level);
                return s;
            }

            /// <summary>
            /// extra0 is the attack rate, extra1 the ap rate and extra2 the flat power. Strike's
            /// 1.5, 0, 7 give 1.5 × 30 + 7 = 52.
            /// </summary>
            static PBSkillEffectConf Damage(double attackRate, double apRate, double power)
            {
                return new PBSkillEffectConf { modifierEnum = PBSkillEffectConf.PBModifier.damage, targetSelectorEnum = PBSkillEffectConf.PBTargetSelector.target, extra0 = attackRate, extra1 = apRate, extra2 = power };
            }

            static PBSkillEffectConf Heal(double attackRate, double apRate, double power)
            {
                return new PBSkillEffectConf { modifierEnum = PBSkillEffectConf.PBModifier.heal, targetSelectorEnum = PBSkillEffectConf.PBTargetSelector.target, extra0 = attackRate, extra1 = apRate, extra2 = power };
            }

            static PBSkillEffectConf ChangeAttr(PBSkillEffectConf.PBTargetSelector to, PBAbilityType ability, double value, double time)
            {
                // extra1 is the fixed change to the chosen ability and extra2 its time in seconds;
                // 0 is used for the effect that stays.
                return new PBSkillEffectConf { modifierEnum = PBSkillEffectConf.PBModifier.changeAttByFix, targetSelectorEnum = to, extra0Ability = ability, extra1 = value, extra2 = time };
            }

            /// <summary>
            /// A 1x1 soldier with the given stats at every level, one power-rank figure a level.
            /// </summary>
            static PBWarriorConf Soldier(int gid, float hp, float attack, float armor, int skill, params float[] powerRanks)
            {
                PBWarriorConf w = new PBWarriorConf { gid = gid, category = PBWarriorCategory.soldier, width = 1, height = 1, moveSpeed = 1.0f };
                foreach (float powerRank in powerRanks)
                {
                    // Only powerRank differs from level to level; hp, attack, armour and skill are
                    // the same at every level.
                    w.warriorLevel.Add(new PBWarriorLevelConf { hp = hp, attack = attack, physicalArmor = armor, skill0 = skill, skill0Lv = 0, powerRank = powerRank });
                }
                return w;
            }
        }
    }
}
