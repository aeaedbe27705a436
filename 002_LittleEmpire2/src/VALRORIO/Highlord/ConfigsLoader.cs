/*
 * Converts a parsed PBConf message into the runtime config objects used in battle and hands them
 * to singleton managers. Load is the only public entry point and calls the private loaders in a
 * fixed order. The conditions map and the per-hero artifact lists are built first because later
 * loaders look entries up in them, and skill configs must exist before artifact configs because
 * artifacts point at passive skill levels. The finished dictionaries and arrays go to
 * ConfigsManager.Instance.Initiate, PowerRankManager.Instance.Config and three
 * AttributeHelper.Instance setters. The class keeps no instance fields, so every call builds fresh
 * collections from the message it is given.
 */
using VALRORIO.Configs;
using HighlordVALRORIO;
using System;
using System.Collections.Generic;
using com.zenmera.highlordserver.proto.config;
using System.Linq;

namespace VALRORIO.Highlord
{
    /// <summary>
    /// Stateless loader. Each private method reads one section of PBConf and returns a new
    /// collection, and Load wires them together.
    /// </summary>
    public class ConfigsLoader
    {
        /// <summary>
        /// Factor that turns a raw integer-style config value of a scale-type ability into a
        /// fraction: one raw unit equals 0.0001.
        /// </summary>
        public const float FLOAT_PRECISION = 0.0001f;

        /// <summary>
        /// Multiplies by FLOAT_PRECISION, so a raw 2500 becomes 0.25 and a raw 10000 becomes 1.0.
        /// It is static so it can be used without a loader instance.
        /// </summary>
        public static float ValueToScale(float rhs)
        {
            return rhs * FLOAT_PRECISION;
        }

        /// <summary>
        /// Order matters here: LoadSkillConfig needs conditionsMap, LoadWarriorConfig needs
        /// heroArtifactConfigMap, and LoadArtifactConfig needs skillConfigs, so moving these calls
        /// around would make later lookups fail.
        /// </summary>
        public void Load(PBConf conf)
        {
            // Four parallel tables that pair an attribute amount with the percentage it maps to.
            // Each row i of attrMapping gives one pair in every table.
            List<KeyValuePair<float, float>> shoot2PercentList = new List<KeyValuePair<float, float>>();
            List<KeyValuePair<float, float>> dodge2PercentList = new List<KeyValuePair<float, float>>();
            List<KeyValuePair<float, float>> critical2PercentList = new List<KeyValuePair<float, float>>();
            List<KeyValuePair<float, float>> tenacity2PercentList = new List<KeyValuePair<float, float>>();
            PBAttrMappingConf attrMappingConf = conf.attrMapping;
            // The loop is bounded by critical.Count. The value, shoot, dodge and tenacity lists
            // must be at least as long, or indexing throws ArgumentOutOfRangeException. Rows keep
            // their config order, because the arrays passed on are built with ToArray.
            for (int i = 0; i < attrMappingConf.critical.Count; i++)
            {
                // A single percent per row is shared by all four tables. For example, value[i] =
                // 500 gives 0.05 paired with shoot[i], dodge[i], critical[i] and tenacity[i].
                float percent = ValueToScale(attrMappingConf.value[i]);
                shoot2PercentList.Add(new KeyValuePair<float, float>(attrMappingConf.shoot[i], percent));
                dodge2PercentList.Add(new KeyValuePair<float, float>(attrMappingConf.dodge[i], percent));
                critical2PercentList.Add(new KeyValuePair<float, float>(attrMappingConf.critical[i], percent));
                tenacity2PercentList.Add(new KeyValuePair<float, float>(attrMappingConf.tenacity[i], percent));
            }

            // Conditions are keyed by gid. Skill effects and branch spells later resolve condition
            // ids through this map.
            Dictionary<int, Conditions> conditionsMap = LoadConditionsMap(conf);
            // Artifact entries grouped by hero id. Only the hero branch of LoadWarriorConfig reads
            // this.
            Dictionary<int, List<HeroArtifactConfig>> heroArtifactConfigMap = LoadHeroArtifactData(conf);

            Dictionary<int, SpellConfig[]> skillConfigs = LoadSkillConfig(conf, conditionsMap);
            Dictionary<int, WarriorConfig[]> warriorConfigs = LoadWarriorConfig(conf, heroArtifactConfigMap);
            // Receives skillConfigs so each artifact level can hold a reference to the SpellConfig
            // of its passive skill level.
            Dictionary<int, ArtifactConfig[]> artifactConfigs = LoadArtifactConfig(conf, skillConfigs);

            Team[] heroTeamArray = LoadHeroTeamArray(conf);

            // Equip, gem, tech and monster-spell data are loaded inline here because nothing else
            // in Load depends on them.
            ConfigsManager.Instance.Initiate(0,
                warriorConfigs, skillConfigs, LoadEquipConfig(conf), 
                LoadGemConfig(conf), artifactConfigs,
                LoadTechConfig(conf),
                shoot2PercentList.ToArray(), dodge2PercentList.ToArray(), critical2PercentList.ToArray(),
                tenacity2PercentList.ToArray(), heroTeamArray, LoadMonsterSpells(conf));

            PowerRankManager.Instance.Config = LoadPowerRankConf(conf);

            // AttributeHelper receives the same dictionary instances already given to
            // ConfigsManager, not copies, so both see the same config objects.
            AttributeHelper.Instance.SetArtifactConf(artifactConfigs);
            AttributeHelper.Instance.SetUserLevelLimit(conf.levelConf);
            AttributeHelper.Instance.SetTeamConfig(warriorConfigs);
        }

        /// <summary>
        /// Copies the scalar power-rank factors and the two factor lists. It then adds per-warrior
        /// entries only for Soldier and Monster categories; the switch has no case for any other
        /// category, so those are skipped.
        /// </summary>
        private PowerRankConf LoadPowerRankConf(PBConf conf)
        {
            PowerRankConf prConf = new PowerRankConf();

            prConf.userLevelFactor = conf.powerRankConf.userLvF;
            prConf.heroBaseScore = conf.powerRankConf.heroBase;
            prConf.levelFactor = conf.powerRankConf.heroLvF;
            prConf.equipQualityFactor = conf.powerRankConf.equipQualityF;
            prConf.equipFactor = conf.powerRankConf.equipLvF;
            prConf.heroConfigFactor = conf.powerRankConf.starGradeF;
            prConf.spellFactors = conf.powerRankConf.skillF.ToArray();
            prConf.gemFactor = conf.powerRankConf.gemF;
            prConf.artifactScoreFactor = conf.powerRankConf.artQualityF;
            prConf.artifactLevelFactor = conf.powerRankConf.artLvF;
            prConf.comboBonuses = conf.powerRankConf.compositeF.ToArray();
            foreach (PBWarriorConf warrior in conf.warriorConf)
            {
                // Parses the category name with ignoreCase true. A name that matches no
                // WarriorCategory member makes Enum.Parse throw ArgumentException.
                WarriorCategory category = (WarriorCategory)Enum.Parse(typeof(WarriorCategory), warrior.category.ToString(), true);
                switch (category)
                {
                    case WarriorCategory.Soldier:
                        {
                            // One power-rank value per soldier level, with array index equal to
                            // the position in warriorLevel. A soldier with no levels is registered
                            // with an empty array.
                            float[] soldierConf = new float[warrior.warriorLevel.Count];
                            for (int i = 0; i < soldierConf.Length; i++)
                            {
                                soldierConf[i] = warrior.warriorLevel[i].powerRank;
                            }
                            prConf.AddSoldierConf(warrior.gid, soldierConf);
                            break;
                        }
                    case WarriorCategory.Monster:
                        {
                            // Monster entries read from the hero sub-message, so a Monster warrior
                            // must have hero set here.
                            prConf.AddMonsterConf(warrior.gid, warrior.hero.basePowerRank, warrior.hero.lvPowerRankF);
                            break;
                        }
                }
            }
            return prConf;
        }

        /// <summary>
        /// Maps a getter name to a ParamGetter instance using case-sensitive string comparison.
        /// Only the branch that matches getterType uses its related argument: abilityType is parsed
        /// only for the three attribute getters, val only for FixValue and CanRush, and speFlag
        /// only for the flag, attack, and distance getters.
        /// </summary>
        private ParamGetter LoadParamGetter(string getterType, string abilityType, double val, int speFlag)
        {
            if (getterType.Equals("FixValue"))
            {
                return new FixValueGetter(val);
            }
            else if (getterType.Equals("TargetAttrPercent"))
            {
                // Enum.Parse is called without ignoreCase here, so abilityType must match an
                // AbilityType member name exactly.
                return new TargetAttrPercentGetter((AbilityType)Enum.Parse(typeof(AbilityType), abilityType));
            }
            else if (getterType.Equals("TargetAttr"))
            {
                return new TargetAttrGetter((AbilityType)Enum.Parse(typeof(AbilityType), abilityType));
            }
            else if (getterType.Equals("TargetSpeFlag"))
            {
                return new TargetSpeFlagGetter(speFlag);
            }
            else if (getterType.Equals("Random"))
            {
                return new RandomGetter();
            }
            else if (getterType.Equals("AttackResult"))
            {
                return new AttackResultGetter(speFlag);
            }
            else if (getterType.Equals("AttackType"))
            {
                return new AttackTypeGetter(speFlag);
            }
            else if (getterType.Equals("CanRush"))
            {
                return new CanRushGetter((float)val);
            }
            else if (getterType.Equals("SourceAttrPercent"))
            {
                return new SourceAttrPercentGetter((AbilityType)Enum.Parse(typeof(AbilityType), abilityType));
            }
            else if (getterType.Equals("TargetRank"))
            {
                // TargetRank and SourceRank both create a TargetRankGetter and differ only in the
                // constructor argument, 0 versus 1.
                return new TargetRankGetter(0);
            }
            else if (getterType.Equals("SourceRank"))
            {
                return new TargetRankGetter(1);
            }
            else if (getterType.Equals("SourceSpeFlag"))
            {
                return new SourceSpeFlagGetter(speFlag);
            }
            else if (getterType.Equals("Distance"))
            {
                return new DistanceGetter(speFlag);
            }
            else if (getterType.Equals("IsEnemy"))
            {
                return new IsEnemyGetter();
            }
            // Any unrecognised getter name returns null, and that null is passed straight into the
            // Condition.
            return null;
        }

        /// <summary>
        /// Builds one comparison from two operands. If one side is a TargetAttrGetter whose IsScale
        /// is true and the other side is a FixValueGetter, the fixed side is run through
        /// ModifyToScale. No other getter type, including the percent getters, triggers this
        /// adjustment.
        /// </summary>
        private Condition LoadOneCondition(PBCondition condition)
        {
            // The comparator is parsed case-sensitively from the enum's name.
            Condition.Comparator comparator = (Condition.Comparator)Enum.Parse(typeof(Condition.Comparator), condition.comparator.ToString());
            ParamGetter leftParam = LoadParamGetter(condition.leftVarEnum.ToString(), condition.leftAbility.ToString(), condition.leftDouble, condition.leftInt);
            ParamGetter rightParam = LoadParamGetter(condition.rightVarEnum.ToString(), condition.rightAbility.ToString(), condition.rightDouble, condition.rightInt);
            // The `is` checks are false for a null getter, so an unknown operand type does not
            // throw here.
            if (leftParam is TargetAttrGetter && (leftParam as TargetAttrGetter).IsScale() && rightParam is FixValueGetter)
            {
                (rightParam as FixValueGetter).ModifyToScale();
            }
            if (rightParam is TargetAttrGetter && (rightParam as TargetAttrGetter).IsScale() && leftParam is FixValueGetter)
            {
                (leftParam as FixValueGetter).ModifyToScale();
            }
            return new Condition(leftParam, rightParam, comparator);
        }

        /// <summary>
        /// Builds one Conditions per conditionsConf entry, keeping its conditions in config order.
        /// </summary>
        private Dictionary<int, Conditions> LoadConditionsMap(PBConf conf)
        {
            Dictionary<int, Conditions> map = new Dictionary<int, Conditions>();
            foreach (PBConditionsConf conditionConf in conf.conditionsConf)
            {
                Conditions conditions = new Conditions();
                conditions.gid = conditionConf.gid;
                conditions.conditions = new Condition[conditionConf.condition.Count];
                for (int i = 0; i < conditionConf.condition.Count; i++)
                {
                    conditions.conditions[i] = LoadOneCondition(conditionConf.condition[i]);
                }
                // Dictionary.Add throws ArgumentException if two entries share a gid.
                map.Add(conditions.gid, conditions);
            }
            return map;
        }

        /// <summary>
        /// Flattens the sorted keys into a pair of ints per skill: key[1], then key[2], which are
        /// type id and level as LoadMonsterSpells fills them. The SkillComparer sorts in descending
        /// order of key[0], which holds rank. For example, keys [1,10,2] and [3,20,1] give
        /// [20,1,10,2].
        /// </summary>
        private int[] getSkillData(SortedDictionary<int[], bool> list)
        {
            int len = list.Count * 2;
            int[] datas = new int[len];
            int j = 0;
            foreach (int[] info in list.Keys)
            {
                datas[j++] = info[1];
                datas[j++] = info[2];
            }
            return datas;
        }

        /// <summary>
        /// For each monster skill conf, skillinfo is read in records of four ints: type id, level,
        /// rank, and parent skill id. Consecutive records with the same parent id are collected and
        /// stored under that parent id as flattened pairs in descending rank order. A count that is
        /// not a multiple of four makes the last record's reads go out of range.
        /// </summary>
        private Dictionary<int, SortedDictionary<int, int[]>> LoadMonsterSpells(PBConf conf)
        {
            Dictionary<int, SortedDictionary<int, int[]>> dic = new Dictionary<int, SortedDictionary<int, int[]>>();

            foreach (PBHeroSkillConf skillConf in conf.monsterSkillConf)
            {
                SortedDictionary<int, int[]> dic2 = new SortedDictionary<int, int[]>();
                // Uses the indexer, so a repeated monster gid replaces the earlier entry instead
                // of throwing.
                dic[skillConf.gid] = dic2;

                // Ordered by rank only. Two records in one group with the same rank compare equal,
                // so list.Add throws ArgumentException.
                SortedDictionary<int[], bool> list = new SortedDictionary<int[], bool>(new SkillComparer());
                // Starts at -1, so the first record always causes a flush. As a result, dic2 gets
                // key -1 mapped to an empty array unless the first parent id is itself -1.
                int complexSkillId = -1;
                for (int i = 0; i < skillConf.skillinfo.Count; i += 4)
                {
                    int skillTypeId = skillConf.skillinfo[i];
                    int skillLevel = skillConf.skillinfo[i + 1];
                    int skillRank = skillConf.skillinfo[i + 2];
                    int pSkillId = skillConf.skillinfo[i + 3];
                    // Trace: skillinfo [10,1,2,5, 11,1,1,5, 12,2,1,7] stores -1 → [], then on
                    // reaching parent 7 stores 5 → [10,1,11,1], and after the loop stores 7 →
                    // [12,2]. If a parent id reappears later and not next to its first group, its
                    // later group overwrites the earlier one.
                    if (pSkillId != complexSkillId)
                    {
                        dic2[complexSkillId] = getSkillData(list);
                        list.Clear();

                        complexSkillId = pSkillId;
                    }
                    // The rank goes first because SkillComparer orders by element 0, and
                    // getSkillData drops it when flattening.
                    int[] data = new int[3];
                    data[0] = skillRank;
                    data[1] = skillTypeId;
                    data[2] = skillLevel;
                    list.Add(data, true);
                }
                // Flushes the final group, which the loop never reaches on its own because no
                // later parent id follows it.
                dic2[complexSkillId] = getSkillData(list);
            }
            return dic;
        }

        /// <summary>
        /// Groups hero artifact entries by heroId, keeping the config order within each hero's
        /// list. Each entry also keeps its own gid as artGid, which later matching uses.
        /// </summary>
        private Dictionary<int, List<HeroArtifactConfig>> LoadHeroArtifactData(PBConf conf)
        {
            Dictionary<int, List<HeroArtifactConfig>> map = new Dictionary<int, List<HeroArtifactConfig>>();
            foreach (PBHeroArtifactConf c in conf.heroArtifactConf)
            {
                List<HeroArtifactConfig> artList;
                if (!map.TryGetValue(c.heroId, out artList))
                {
                    artList = new List<HeroArtifactConfig>();
                    map.Add(c.heroId, artList);
                }
                HeroArtifactConfig config = new HeroArtifactConfig();
                config.heroSkillId = c.heroSkillId;
                config.artifactId = c.itemId;
                config.itemSkillId = c.itemSkillId;
                config.artGid = c.gid;
                config.itemExtraId = c.itemExtraPassiveSkillId;
                artList.Add(config);
            }
            return map;
        }

        /// <summary>
        /// Builds one Team per heroTeamConf entry, in config order. Only the scale fields whose
        /// Specified flag is set become abilities, and their values are passed as given, not
        /// through ValueToScale.
        /// </summary>
        private Team[] LoadHeroTeamArray(PBConf conf)
        {
            Team[] teams = new Team[conf.heroTeamConf.Count()];
            for (int i = 0; i < teams.Length; i++)
            {
                PBHeroTeamConf heroTeamConf = conf.heroTeamConf[i];
                List<Ability> abiList = new List<Ability>();
                if (heroTeamConf.hpScaleSpecified)
                {
                    abiList.Add(new Ability(AbilityType.hpScale, heroTeamConf.hpScale));
                }
                if (heroTeamConf.attackScaleSpecified)
                {
                    abiList.Add(new Ability(AbilityType.attackScale, heroTeamConf.attackScale));
                }
                if (heroTeamConf.apScaleSpecified)
                {
                    abiList.Add(new Ability(AbilityType.apScale, heroTeamConf.apScale));
                }
                if (heroTeamConf.physicalArmorScaleSpecified)
                {
                    abiList.Add(new Ability(AbilityType.physicalArmorScale, heroTeamConf.physicalArmorScale));
                }
                if (heroTeamConf.magicArmorScaleSpecified)
                {
                    abiList.Add(new Ability(AbilityType.magicArmorScale, heroTeamConf.magicArmorScale));
                }
                teams[i] = new Team(heroTeamConf.gid, heroTeamConf.heroId.ToArray(), abiList.ToArray());
            }
            return teams;
        }

        /// <summary>
        /// Maps each tech gid to an array of techVal values indexed by the level's position,
        /// starting at 0. A repeated gid replaces the earlier array.
        /// </summary>
        private Dictionary<int, float[]> LoadTechConfig(PBConf conf)
        {
            Dictionary<int, float[]> configs = new Dictionary<int, float[]>();
            foreach (PBTechConf tech in conf.techConf)
            {
                float[] techConf = new float[tech.levelConf.Count];
                configs[tech.gid] = techConf;
                int level = 0;
                foreach (PBTechLevelConf c in tech.levelConf)
                {
                    techConf[level++] = c.techVal;
                }
            }
            return configs;
        }

        /// <summary>
        /// Each gem gid maps to one AttachmentConfig per level, in config order, and each holds a
        /// single ability.
        /// </summary>
        private Dictionary<int, AttachmentConfig[]> LoadGemConfig(PBConf conf)
        {
            Dictionary<int, AttachmentConfig[]> map = new Dictionary<int, AttachmentConfig[]>();
            foreach (PBGemConf gemConf in conf.gemConf)
            {
                int level = 0;
                AttachmentConfig[] gemConfArray = new AttachmentConfig[gemConf.levels.Count];
                map[gemConf.gid] = gemConfArray;
                foreach (PBGemLevelConf levelConf in gemConf.levels)
                {
                    AttachmentConfig gem = new AttachmentConfig();
                    gemConfArray[level++] = gem;

                    // The ability type comes from the gem-level field, so every level of a gem has
                    // the same type and only the value changes. The parse is case-sensitive.
                    AbilityType type = (AbilityType)Enum.Parse(typeof(AbilityType), gemConf.ablility);
                    float value = levelConf.abilityValue;
                    // Scale-type values are converted, so a raw 300 is stored as 0.03. Other types
                    // keep the raw number.
                    if (Ability.IsScaleAbilityType(type))
                    {
                        value = ValueToScale(value);
                    }
                    Ability ablity = new Ability(type, value);
                    gem.Initiate(gemConf.gid, new Ability[] { ablity });
                }
            }
            return map;
        }

        /// <summary>
        /// Builds one ArtifactConfig per artifact level. Each level gets the artifact's quality,
        /// its converted attribute abilities, and optionally a passive skill level taken from the
        /// already-loaded skills.
        /// </summary>
        private Dictionary<int, ArtifactConfig[]> LoadArtifactConfig(PBConf conf, Dictionary<int, SpellConfig[]> skills)
        {
            Dictionary<int, ArtifactConfig[]> configs = new Dictionary<int, ArtifactConfig[]>();
            foreach (PBArtifactConf arti in conf.artifacts)
            {
                int level = 0;
                ArtifactConfig[] levelConfig = new ArtifactConfig[arti.levelConfMap.Count];
                configs[arti.gid] = levelConfig;
                foreach (PBArtifactLevelConf c in arti.levelConfMap)
                {
                    ArtifactConfig ac = new ArtifactConfig();
                    levelConfig[level++] = ac;
                    ac.quality = arti.quality;

                    Ability[] abilityConf = new Ability[c.attrConfs.Count];
                    for (int i = 0; i < c.attrConfs.Count; i++)
                    {
                        AbilityType type = (AbilityType)Enum.Parse(typeof(AbilityType), c.attrConfs[i].attrType);
                        // extra is cast to float before scaling, the same way gem and equip values
                        // are handled.
                        float value = (float)c.attrConfs[i].extra;
                        if (Ability.IsScaleAbilityType(type))
                        {
                            value = ValueToScale(value);
                        }
                        Ability abi = new Ability(type, value);
                        abilityConf[i] = abi;
                    }
                    SpellConfig spellConfig = null;
                    // A non-positive gid, or a gid missing from skills, leaves the level without a
                    // spell.
                    if (c.passiveSkillGid > 0 && skills.ContainsKey(c.passiveSkillGid))
                    {
                        // skillLevel is used directly as a 0-based index into that skill's level
                        // array. A value at or beyond the level count throws
                        // IndexOutOfRangeException.
                        spellConfig = skills[c.passiveSkillGid][c.skillLevel];
                    }
                    ac.Initiate(arti.gid, abilityConf, spellConfig);
                }
            }
            return configs;
        }

        /// <summary>
        /// One EquipConfig per gid, with three parallel arrays indexed by attribute position: type,
        /// initial value, and growth per step.
        /// </summary>
        private Dictionary<int, EquipConfig> LoadEquipConfig(PBConf conf)
        {
            Dictionary<int, EquipConfig> configs = new Dictionary<int, EquipConfig>();
            foreach (PBEquipConf equip in conf.equipConf)
            {
                EquipConfig equipConf = new EquipConfig(equip.gid);
                configs[equip.gid] = equipConf;
                int len = equip.attrList.Count;
                equipConf.attrs = new AbilityType[len];
                equipConf.attrInitValues = new float[len];
                equipConf.attrGrows = new float[len];
                equipConf.quality = equip.quality;
                for (int i = 0; i < len; i++)
                {
                    PBEquipAttributeConf attr = equip.attrList[i];
                    AbilityType type = (AbilityType)Enum.Parse(typeof(AbilityType), attr.attrType);
                    equipConf.attrs[i] = type;
                    // Initial value and growth are scaled together so both stay in the same unit.
                    // For example, raw 1000 and 50 become 0.1 and 0.005.
                    if (Ability.IsScaleAbilityType(type))
                    {
                        equipConf.attrInitValues[i] = ValueToScale((float)attr.initValue);
                        equipConf.attrGrows[i] = ValueToScale((float)attr.attrGrowth);
                    }
                    else
                    {
                        equipConf.attrInitValues[i] = (float)attr.initValue;
                        equipConf.attrGrows[i] = (float)attr.attrGrowth;
                    }
                }
            }
            return configs;
        }

        /// <summary>
        /// Copies the fields shared by every level of a skill. It runs once per level, so each
        /// level's SpellConfig holds its own copy. Optional enums are assigned only when their
        /// Specified flag is set, so otherwise SpellConfig keeps its own default. triggerTypeEnum
        /// is always parsed.
        /// </summary>
        private void AddSpellBaseData(SpellConfig spellConfig, PBSkillConf skillConf)
        {
            if (skillConf.attackTypeEnumSpecified)
            {
                spellConfig.damageType = (AttackType)Enum.Parse(typeof(AttackType), skillConf.attackTypeEnum.ToString(), true);
            }
            spellConfig.cooldownTime = skillConf.cooldown;
            spellConfig.triggerChance = skillConf.triggerPossibility;
            spellConfig.triggerType = (SpellConfig.TriggerType)Enum.Parse(typeof(SpellConfig.TriggerType), skillConf.triggerTypeEnum.ToString(), true);
            spellConfig.type = skillConf.spellType;
            spellConfig.NeedEnergy = skillConf.energeCost;
            if (skillConf.spellExecuteTypeEnumSpecified)
            {
                spellConfig.execType = (SpellConfig.SpellExecuteType)Enum.Parse(typeof(SpellConfig.SpellExecuteType), skillConf.spellExecuteTypeEnum.ToString(), true);
            }
            if (skillConf.targetPositionEnumSpecified)
            {
                spellConfig.targetPostion = (SpellConfig.TargetPosition)Enum.Parse(typeof(SpellConfig.TargetPosition), skillConf.targetPositionEnum.ToString(), true);
            }
            if (skillConf.targetGroupEnumSpecified)
            {
                spellConfig.target = (TargetGroup)Enum.Parse(typeof(TargetGroup), skillConf.targetGroupEnum.ToString(), true);
            }
            if (skillConf.targetPriorityEnumSpecified)
            {
                spellConfig.targetPriority = (SpellConfig.TargetPriority)Enum.Parse(typeof(SpellConfig.TargetPriority), skillConf.targetPriorityEnum.ToString(), true);
            }
            if (skillConf.targetPriority2EnumSpecified)
            {
                spellConfig.targetPriority2 = (SpellConfig.TargetPriority2)Enum.Parse(typeof(SpellConfig.TargetPriority2), skillConf.targetPriority2Enum.ToString(), true);
            }
            // ToArray gives each level its own flags array rather than sharing the message's list.
            spellConfig.flags = skillConf.banFlags.ToArray();
            spellConfig.flySpeed = skillConf.weaponSpeed;
            // attackDoTimes, attackTotalTimes and animationWeights are read as parallel lists by
            // index i. The second and third must be at least as long as the first.
            if (skillConf.attackDoTimes.Count > 0)
            {
                spellConfig.attackTimes = new SpellConfig.AttackTime[skillConf.attackDoTimes.Count];
                for (int i = 0; i < spellConfig.attackTimes.Length; i++)
                {
                    SpellConfig.AttackTime attackTime = new SpellConfig.AttackTime();
                    attackTime.attackTime = skillConf.attackDoTimes[i];
                    attackTime.animationTime = skillConf.attackTotalTimes[i];
                    attackTime.relation = skillConf.animationWeights[i];
                    attackTime.type = i;
                    spellConfig.attackTimes[i] = attackTime;
                }
            }
            else
            {
                // Without per-hit lists, a single entry is built from the scalar fields, with type
                // 0 and weight 1.
                spellConfig.attackTimes = new SpellConfig.AttackTime[1];
                spellConfig.attackTimes[0] = new SpellConfig.AttackTime();
                spellConfig.attackTimes[0].attackTime = skillConf.attackDoTime;
                spellConfig.attackTimes[0].animationTime = skillConf.attackTotalTime;
                spellConfig.attackTimes[0].type = 0;
                spellConfig.attackTimes[0].relation = 1f;
            }
            spellConfig.interruptPower = skillConf.interruptPower;
            spellConfig.steelArmorPower = skillConf.steelArmorPower;
            spellConfig.delayTime = skillConf.attackDelay;
        }

        /// <summary>
        /// Applies the per-level overrides to a SpellConfig that already holds the base data.
        /// Fields left untouched keep the values AddSpellBaseData set.
        /// </summary>
        private void AddSpellLevelData(SpellConfig spellConfig, PBSkillLevelConf levelConf)
        {
            spellConfig.SetExtra(levelConf.extras.ToArray());
            spellConfig.initialCD = levelConf.initialCD;
            spellConfig.bounceCount = levelConf.bounceCount;
            // Bounce power, type and radius are read only when the level bounces at least once.
            // With bounceCount 0, bounceTypeEnum is never parsed.
            if (spellConfig.bounceCount > 0)
            {
                spellConfig.bouncePower = levelConf.bouncePower;
                spellConfig.bounceType = (SpellConfig.BounceType)Enum.Parse(typeof(SpellConfig.BounceType), levelConf.bounceTypeEnum.ToString(), true);
                spellConfig.bounceRadius = levelConf.bounceRadius;
            }
            // range takes affectHeight and radius takes affectWidth.
            spellConfig.range = levelConf.affectHeight;
            spellConfig.radius = levelConf.affectWidth;
            spellConfig.splashRadius = levelConf.splashRadius;
            spellConfig.traceCount = levelConf.weaponsCount;
            spellConfig.extraShoot = levelConf.extraShoot;
            if (levelConf.weaponRepeatTypeEnumSpecified)
            {
                spellConfig.targetType = (SpellConfig.WeaponRepeatType)Enum.Parse(typeof(SpellConfig.WeaponRepeatType), levelConf.weaponRepeatTypeEnum.ToString(), true);
            }
            spellConfig.triggerDelayRange = levelConf.weaponRepeatDelayTime;
            spellConfig.attackRate = levelConf.attackRate;
            spellConfig.apRate = levelConf.apRate;
            spellConfig.extraDamage = levelConf.extraDamage;
            // The three deadBirth fields are filled only when autoSpellType is present.
            // deadBirthChance takes the autoSpellDuration value.
            if (levelConf.autoSpellTypeSpecified)
            {
                spellConfig.deadBirthID = levelConf.autoSpellType;
                spellConfig.deadBirthLevel = levelConf.autoSpellLevel;
                spellConfig.deadBirthChance = levelConf.autoSpellDuration;
            }
        }

        /// <summary>
        /// Builds one EffectConfig from a message entry. Each of extra0 and extra1 holds either the
        /// integer value of a named AbilityType, when the Ability variant is specified, or the raw
        /// double otherwise. For example, an ability whose enum value is 12 yields extra0 = 12.0.
        /// </summary>
        private EffectConfig CreateEffectConfig(PBSkillEffectConf effectConf, Dictionary<int, Conditions> conditionsMap)
        {
            EffectConfig.Modifier modifier = (EffectConfig.Modifier)Enum.Parse(typeof(EffectConfig.Modifier), effectConf.modifierEnum.ToString(), true);
            double extra0;
            if (effectConf.extra0AbilitySpecified)
            {
                AbilityType abilityType = (AbilityType)Enum.Parse(typeof(AbilityType), effectConf.extra0Ability.ToString(), true);
                extra0 = (int)abilityType;
            }
            else
            {
                extra0 = effectConf.extra0;
            }
            double extra1;
            if (effectConf.extra1AbilitySpecified)
            {
                AbilityType abilityType = (AbilityType)Enum.Parse(typeof(AbilityType), effectConf.extra1Ability.ToString(), true);
                extra1 = (int)abilityType;
            }
            else
            {
                extra1 = effectConf.extra1;
            }
            EffectConfig effect = new EffectConfig(modifier, extra0, extra1, effectConf.extra2);
            // targetSelectorEnum is always parsed. registerMoment is parsed only together with
            // registerTarget.
            effect.targetSelector = (EffectConfig.TargetSelector)Enum.Parse(typeof(EffectConfig.TargetSelector), effectConf.targetSelectorEnum.ToString(), true);
            if (effectConf.registerTargetEnumSpecified)
            {
                effect.registerTarget = (EffectConfig.RegisterTarget)Enum.Parse(typeof(EffectConfig.RegisterTarget), effectConf.registerTargetEnum.ToString(), true);
                effect.registerMoment = (EffectConfig.RegisterMoment)Enum.Parse(typeof(EffectConfig.RegisterMoment), effectConf.registerMomentEnum.ToString(), true);
            }
            // A positive conditionID must exist in conditionsMap, or the indexer throws
            // KeyNotFoundException. Zero or a negative value leaves conditions unset.
            if (effectConf.conditionID > 0)
            {
                effect.conditions = conditionsMap[effectConf.conditionID];
            }
            // An empty flags list leaves the EffectConfig default in place rather than assigning
            // an empty array.
            if (effectConf.flags.Count > 0)
            {
                effect.flags = effectConf.flags.ToArray();
            }
            return effect;
        }

        /// <summary>
        /// branchInfo holds pairs of condition id and spell id. An empty list returns null, not an
        /// empty array. The list is expected to have an even count: with 3 entries the array has
        /// one slot, and the second pair writes past it.
        /// </summary>
        private SpellConfig.BranchSpellConfig[] LoadSkillBranchSpells(List<int> branchInfo, Dictionary<int, Conditions> conditionsMap)
        {
            if (branchInfo.Count == 0)
                return null;

            SpellConfig.BranchSpellConfig[] brachArray = new SpellConfig.BranchSpellConfig[branchInfo.Count / 2];
            for (int i = 0; i < branchInfo.Count; i += 2)
            {
                int j = i / 2;
                int conditionId = branchInfo[i];
                int skillId = branchInfo[i + 1];
                brachArray[j] = new SpellConfig.BranchSpellConfig();
                // Each condition id must be present in conditionsMap.
                brachArray[j].condition = conditionsMap[conditionId];
                brachArray[j].spellID = skillId;
            }
            return brachArray;
        }

        /// <summary>
        /// One SpellConfig per level of each skill gid, with index equal to level. The branch array
        /// is built once per skill and shared by every level. Levels are filled in ascending order,
        /// because effect inheritance depends on the previous level.
        /// </summary>
        private Dictionary<int, SpellConfig[]> LoadSkillConfig(PBConf conf, Dictionary<int, Conditions> conditionsMap)
        {
            Dictionary<int, SpellConfig[]> configs = new Dictionary<int, SpellConfig[]>();
            foreach (PBSkillConf skillConf in conf.skillConf)
            {
                SpellConfig[] spellConfigs = new SpellConfig[skillConf.levelConfs.Count];
                configs[skillConf.gid] = spellConfigs;
                // Holds the most recent non-empty effect list seen while walking up the levels of
                // this skill.
                List<PBSkillEffectConf> lastEffects = null;
                SpellConfig.BranchSpellConfig[] branchSpells = LoadSkillBranchSpells(skillConf.branchInfo, conditionsMap);
                for (int i = 0; i < spellConfigs.Length; i++)
                {
                    SpellConfig spellConfig = new SpellConfig(skillConf.gid, i);
                    spellConfig.branchSpells = branchSpells;
                    spellConfigs[i] = spellConfig;
                    
                    AddSpellBaseData(spellConfig, skillConf);

                    PBSkillLevelConf levelConf = skillConf.levelConfs[i];
                    AddSpellLevelData(spellConfig, levelConf);

                    // A level without effects reuses the latest non-empty list from a lower level,
                    // rebuilt as new EffectConfig objects. Levels before any effects get an empty
                    // array. Example: effect lists [E, none, none, F] give levels E, E, E, F.
                    if (levelConf.effects.Count > 0)
                    {
                        List<EffectConfig> effectsList = new List<EffectConfig>();
                        lastEffects = levelConf.effects;
                        foreach (PBSkillEffectConf effectConf in lastEffects)
                        {
                            effectsList.Add(CreateEffectConfig(effectConf, conditionsMap));
                        }
                        spellConfig.Effects = effectsList.ToArray();
                    }
                    else if (lastEffects != null)
                    {
                        List<EffectConfig> newEffectsList = new List<EffectConfig>();
                        foreach (PBSkillEffectConf effectConf in lastEffects)
                        {
                            newEffectsList.Add(CreateEffectConfig(effectConf, conditionsMap));
                        }
                        spellConfig.Effects = newEffectsList.ToArray();
                    }
                    else
                    {
                        spellConfig.Effects = new EffectConfig[0];
                    }
                }
            }
            return configs;
        }

        /// <summary>
        /// Indexes hero or monster skill confs by gid. Add throws ArgumentException on a repeated
        /// gid.
        /// </summary>
        private Dictionary<int, PBHeroSkillConf> LoadHeroSkillConfMap(List<PBHeroSkillConf> heroList)
        {
            Dictionary<int, PBHeroSkillConf> map = new Dictionary<int, PBHeroSkillConf>();
            foreach (PBHeroSkillConf conf in heroList)
            {
                map.Add(conf.gid, conf);
            }
            return map;
        }

        /// <summary>
        /// Sets size and speed, then appends only the optional base stats that are specified.
        /// baseDodge becomes AbilityType.miss and baseViolence becomes violenceScale. Values are
        /// passed without scaling.
        /// </summary>
        private void AddWarriorBaseConfig(PBWarriorConf warriorConf, WarriorConfig warriorConfig, List<Ability> abiList)
        {
            warriorConfig.configID = warriorConf.gid;
            warriorConfig.height = warriorConf.height;
            warriorConfig.width = warriorConf.width;
            warriorConfig.moveSpeed = warriorConf.moveSpeed;

            if (warriorConf.baseShootSpecified)
            {
                abiList.Add(new Ability(AbilityType.shoot, warriorConf.baseShoot));
            }
            if (warriorConf.baseDodgeSpecified)
            {
                abiList.Add(new Ability(AbilityType.miss, warriorConf.baseDodge));
            }
            if (warriorConf.baseCriticalSpecified)
            {
                abiList.Add(new Ability(AbilityType.critical, warriorConf.baseCritical));
            }
            if (warriorConf.baseViolenceSpecified)
            {
                abiList.Add(new Ability(AbilityType.violenceScale, warriorConf.baseViolence));
            }
            if (warriorConf.baseTenacitySpecified)
            {
                abiList.Add(new Ability(AbilityType.tenacity, warriorConf.baseTenacity));
            }
            if (warriorConf.baseHpPerSecondSpecified)
            {
                abiList.Add(new Ability(AbilityType.autoHp, warriorConf.baseHpPerSecond));
            }
        }

        /// <summary>
        /// Always appends the five core stats for the level. It then sets spells to a two-element
        /// array of skill id and skill level, replacing any earlier array.
        /// </summary>
        private void AddWarriorLevelConfig(PBWarriorLevelConf warriorLevelConf, WarriorConfig warriorConfig, List<Ability> abiList)
        {
            abiList.Add(new Ability(AbilityType.hp, warriorLevelConf.hp));
            abiList.Add(new Ability(AbilityType.attack, warriorLevelConf.attack));
            abiList.Add(new Ability(AbilityType.ap, warriorLevelConf.ap));
            abiList.Add(new Ability(AbilityType.physicalArmor, warriorLevelConf.physicalArmor));
            abiList.Add(new Ability(AbilityType.magicArmor, warriorLevelConf.magicArmor));
            warriorConfig.spells = new int[2];
            warriorConfig.spells[0] = warriorLevelConf.skill0;
            warriorConfig.spells[1] = warriorLevelConf.skill0Lv;
        }

        /// <summary>
        /// Copies hero base stats and their growth values into fields rather than talents. maxStar
        /// comes from hero.upgrade, which LoadWarriorConfig uses as the slot index. Energy-related
        /// values are added as abilities only when specified, except maxEnergy, which is always
        /// set.
        /// </summary>
        private void AddHeroConfig(PBWarriorConf warriorConf, WarriorConfig warriorConfig, List<Ability> abiList)
        {
            warriorConfig.maxStar = warriorConf.hero.upgrade;
            warriorConfig.hp = warriorConf.hero.baseHp;
            warriorConfig.hpUp = warriorConf.hero.hpGrow;
            warriorConfig.attack = warriorConf.hero.baseAttack;
            warriorConfig.attackUp = warriorConf.hero.attackGrow;
            warriorConfig.ap = warriorConf.hero.baseAp;
            warriorConfig.apUp = warriorConf.hero.apGrow;
            warriorConfig.physicalArmor = warriorConf.hero.basePhysicalArmor;
            warriorConfig.armorUp = warriorConf.hero.physicalArmorGrow;
            warriorConfig.magicArmor = warriorConf.hero.baseMagicArmor;
            warriorConfig.magicArmorUp = warriorConf.hero.magicArmorGrow;
            if (warriorConf.hero.killToHealSpecified)
            {
                abiList.Add(new Ability(AbilityType.killToHeal, warriorConf.hero.killToHeal));
            }
            if (warriorConf.hero.energyInitialSpecified)
            {
                abiList.Add(new Ability(AbilityType.energy, warriorConf.hero.energyInitial));
            }
            warriorConfig.maxEnergy = warriorConf.hero.maxEnergy;
            if (warriorConf.hero.energyRestorePerSecSpecified)
            {
                abiList.Add(new Ability(AbilityType.energyRestorePerSec, warriorConf.hero.energyRestorePerSec));
            }
            if (warriorConf.hero.energyRestorePerKillSpecified)
            {
                abiList.Add(new Ability(AbilityType.energyRestorePerKill, warriorConf.hero.energyRestorePerKill));
            }
            if (warriorConf.hero.energyReduceSpecified)
            {
                abiList.Add(new Ability(AbilityType.energyReduce, warriorConf.hero.energyReduce));
            }
        }

        /// <summary>
        /// Builds one WarriorConfig whose talents list collects abilities in order: base, then
        /// level, then hero. A level of -1 or one outside warriorLevel skips level data. For
        /// example, a soldier with no levels is built at index 0 with base data only.
        /// </summary>
        private WarriorConfig CreateWarriorConfig(PBWarriorConf warriorConf, WarriorCategory category, int level)
        {
            WarriorConfig warriorConfig = new WarriorConfig();
            warriorConfig.type = category;
            List<Ability> abiList = new List<Ability>();
            AddWarriorBaseConfig(warriorConf, warriorConfig, abiList);
            if (level >= 0 && level < warriorConf.warriorLevel.Count)
            {
                AddWarriorLevelConfig(warriorConf.warriorLevel[level], warriorConfig, abiList);
            }
            if (warriorConf.hero != null)
            {
                AddHeroConfig(warriorConf, warriorConfig, abiList);
            }
            warriorConfig.talents = abiList.ToArray();
            return warriorConfig;
        }

        /// <summary>
        /// spells becomes [skill0, skill0Lv, passive entries...]. skillDatas is filled with every
        /// even-indexed spells entry, then the first int of each skillinfo record, with records 3
        /// or 4 ints long depending on IsUsingNonConstBranchSystem. Example: two passive entries p0
        /// and p1, and 8 skillinfo ints with step 4, give [skill0, p0, skillinfo[0], skillinfo[4]].
        /// </summary>
        private void AddDefaultSpell(WarriorConfig warriorConfig, PBHeroSkillConf heroSkillConf)
        {
            warriorConfig.spells = new int[2 + heroSkillConf.passiveSkill.Count];
            warriorConfig.spells[0] = heroSkillConf.skill0;
            warriorConfig.spells[1] = heroSkillConf.skill0Lv;
            for (int i = 0; i < heroSkillConf.passiveSkill.Count; i++)
            {
                warriorConfig.spells[i + 2] = heroSkillConf.passiveSkill[i];
            }
            int step = warriorConfig.IsUsingNonConstBranchSystem ? 3 : 4;
            warriorConfig.skillDatas = new int[warriorConfig.spells.Length / 2 + heroSkillConf.skillinfo.Count / step];
            int j = 0;
            for (int i = 0; i < warriorConfig.spells.Length; i += 2)
            {
                warriorConfig.skillDatas[j++] = warriorConfig.spells[i];
            }
            for (int i = 0; i < heroSkillConf.skillinfo.Count; i += step)
            {
                warriorConfig.skillDatas[j++] = heroSkillConf.skillinfo[i];
            }
        }

        private Dictionary<int, HeroArtifactConfig> CreateHeroArtifactMap(List<HeroArtifactConfig> allConfig, List<int> addConfig)
        {
            Dictionary<int, HeroArtifactConfig> configMap = new Dictionary<int, HeroArtifactConfig>();
            if (allConfig == null || allConfig.Count == 0 || addConfig.Count == 0)
            {
                return configMap;
            }
            foreach (int id in addConfig)
            {
                if (id > 0)
                {
                    foreach (HeroArtifactConfig iter in allConfig)
                    {
                        if (iter.artGid == id)
                        {
                            configMap[iter.artifactId] = iter;
                            break;
                        }
                    }
                }
            }
            return configMap;
        }

        /// <summary>
        /// Rebuilds the hero's artifact lookups from combineId. Index i of each nonzero id goes
        /// into composeArtIndexMap. The first artifact entry with a matching artGid is stored under
        /// its artifactId. Ids with no match are collected into builtUsed. Example: ids [0,7,9]
        /// with only 7 matching give index map {7:1, 9:2} and builtUsed [9].
        /// </summary>
        private void InitHeroComposite(WarriorConfig warriorConfig, List<HeroArtifactConfig> allConfig, List<int> addConfig)
        {
            warriorConfig.composeArtIndexMap.Clear();
            warriorConfig.artifactConfig.Clear();

            // A hero with no artifact entries returns early, so composeArtIndexMap stays empty
            // even for nonzero ids.
            if (allConfig == null)
            {
                warriorConfig.builtUsed = new int[0];
                return;
            }

            List<int> notFound = new List<int>();
            for (int i = 0; i < addConfig.Count; i++)
            {
                int id = addConfig[i];
                if (id == 0)
                {
                    continue;
                }
                warriorConfig.composeArtIndexMap[id] = i;
                bool bFound = false;
                foreach (HeroArtifactConfig iter in allConfig)
                {
                    if (iter.artGid == id)
                    {
                        warriorConfig.artifactConfig[iter.artifactId] = iter;
                        bFound = true;
                        break;
                    }
                }
                if (!bFound)
                {
                    notFound.Add(id);
                }
            }
            warriorConfig.builtUsed = notFound.ToArray();
        }

        /// <summary>
        /// Produces per-gid arrays of WarriorConfig. Soldier, Wall and Block get one config per
        /// level. Hero gets one slot per star. Monster gets a single slot. Any other category is
        /// skipped by the switch.
        /// </summary>
        private Dictionary<int, WarriorConfig[]> LoadWarriorConfig(PBConf conf, Dictionary<int, List<HeroArtifactConfig>> heroArtifactConfigMap)
        {
            Dictionary<int, WarriorConfig[]> configs = new Dictionary<int, WarriorConfig[]>();
            Dictionary<int, PBHeroSkillConf> heroSkillConfMap = LoadHeroSkillConfMap(conf.heroSkillConf);
            Dictionary<int, PBHeroSkillConf> monsterSkillConfMap = LoadHeroSkillConfMap(conf.monsterSkillConf);
            foreach (PBWarriorConf warriorConf in conf.warriorConf)
            {
                WarriorCategory category = (WarriorCategory)Enum.Parse(typeof(WarriorCategory), warriorConf.category.ToString(), true);
                switch (category)
                {
                    case WarriorCategory.Soldier:
                    case WarriorCategory.Wall:
                    case WarriorCategory.Block:
                        {
                            // At least one config is created, so a warrior with no levels still
                            // gets an entry at index 0.
                            int count = Math.Max(1, warriorConf.warriorLevel.Count);
                            WarriorConfig[] warriorConfigArray = new WarriorConfig[count];
                            configs[warriorConf.gid] = warriorConfigArray;
                            for (int i = 0; i < count; i++)
                            {
                                warriorConfigArray[i] = CreateWarriorConfig(warriorConf, category, i);
                            }
                            break;
                        }
                    // Several warriorConf entries can share a hero gid, one per star. The array is
                    // created on first sight and reused afterwards, and each entry lands at its
                    // own hero.upgrade index.
                    case WarriorCategory.Hero:
                        {
                            WarriorConfig[] warriorConfigArray;
                            configs.TryGetValue(warriorConf.gid, out warriorConfigArray);

                            if (warriorConfigArray == null)
                            {
                                // Array length is the skill conf's maxStar + 1. A hero gid missing
                                // from heroSkillConf throws KeyNotFoundException, and an upgrade
                                // above maxStar makes the slot write go out of range.
                                warriorConfigArray = new WarriorConfig[heroSkillConfMap[warriorConf.gid].maxStar + 1];
                                configs.Add(warriorConf.gid, warriorConfigArray);
                            }
                            WarriorConfig warriorConfig = CreateWarriorConfig(warriorConf, category, -1);

                            List<HeroArtifactConfig> allConfig = null;
                            heroArtifactConfigMap.TryGetValue(warriorConf.gid, out allConfig);
                            InitHeroComposite(warriorConfig, allConfig, warriorConf.hero.combineId);

                            PBHeroSkillConf heroSkillConf = heroSkillConfMap[warriorConf.gid];
                            AddDefaultSpell(warriorConfig, heroSkillConf);

                            warriorConfig.compositeSkillIndex.Clear();
                            // Here skillinfo is always read in records of three ints, regardless
                            // of the step AddDefaultSpell uses. Example: [30,a,b, 31,c,d] gives
                            // spellIDs [skill0,30,31] and compositeSkillIndex {30:0, 31:1}.
                            int normalSkillLength = heroSkillConf.skillinfo.Count / 3 + 1;
                            warriorConfig.spellIDs = new int[normalSkillLength];
                            warriorConfig.spellIDs[0] = heroSkillConf.skill0;
                            for (int i = 0; i < heroSkillConf.skillinfo.Count; i += 3)
                            {
                                warriorConfig.compositeSkillIndex[heroSkillConf.skillinfo[i]] = i / 3;
                                warriorConfig.spellIDs[(i / 3) + 1] = heroSkillConf.skillinfo[i];
                            }
                            warriorConfigArray[warriorConfig.maxStar] = warriorConfig;
                            break;
                        }
                    // Monster data stays in one slot, so a later entry with the same gid
                    // overwrites slot 0. A monster without a skill conf keeps no spell data.
                    case WarriorCategory.Monster:
                        {
                            WarriorConfig[] warriorConfigArray;
                            configs.TryGetValue(warriorConf.gid, out warriorConfigArray);
                            if (warriorConfigArray == null)
                            {
                                warriorConfigArray = new WarriorConfig[1];
                                configs.Add(warriorConf.gid, warriorConfigArray);
                            }
                            WarriorConfig warriorConfig = CreateWarriorConfig(warriorConf, category, -1);
                            PBHeroSkillConf heroSkillConf;
                            monsterSkillConfMap.TryGetValue(warriorConf.gid, out heroSkillConf);
                            if (heroSkillConf != null)
                            {
                                AddDefaultSpell(warriorConfig, heroSkillConf);
                            }

                            warriorConfigArray[0] = warriorConfig;
                            break;
                        }
                }
            }
            return configs;
        }

        /// <summary>
        /// Orders skill records by element 0 (rank), highest first. Other elements are ignored, so
        /// records of equal rank compare as the same key.
        /// </summary>
        private class SkillComparer : IComparer<int[]>
        {
            public int Compare(int[] a, int[] b)
            {
                if (a[0] > b[0]) return -1;
                if (a[0] < b[0]) return 1;
                return 0;
            }
        }
    }
}
