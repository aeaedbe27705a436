/*
 * Describes one unit type: base stats with per-level growth, a category, flags, spell and artifact
 * lists, and lookup maps. HeroArtifactConfig is a plain record kept in artifactConfig. GetFomula
 * derives a stat for a level, and GetSpellsConfig resolves the flat spell list through
 * ConfigsManager.
 */
namespace VALRORIO.Configs
{
    using System.Collections.Generic;
    using VALRORIO;
    public class WarriorConfig
    {
        public int configID;
        public int skinID;
        public WarriorCategory type;
        public bool isFlying;
        public int trainCost;
        public int refreshTime;
        public float hp;
        public float hpUp;
        public float physicalArmor;
        public float armorUp;
        public float magicArmor;
        public float magicArmorUp;
        public float attackSpeed;
        public float attack;
        public float attackUp;
        public float ap;
        public float apUp;
        public float radius;
        /// <summary>
        /// The cells the unit covers.
        /// </summary>
        public int width = 1;
        public int height = 1;
        /// <summary>
        /// The star grade a hero config is for.
        /// </summary>
        public int maxStar;
        public float maxEnergy;
        public bool isBoss;
        public bool isCampMonster;
        public bool isXAttractive;
        public bool isNameShowed;
        public bool isSummoned;
        /// <summary>
        /// A camper cannot be targeted.
        /// </summary>
        public bool isCamper;
        public float moveSpeed = 1000;
        public Ability[] talents;
        /// <summary>
        /// Read by index through GetSpellIdByIndex, which returns 0 for a null array or an
        /// out-of-range index.
        /// </summary>
        public int[] spellIDs;
        /// <summary>
        /// The teams (by team gid) this hero can be part of.
        /// </summary>
        public int[] builtUsed = new int[0];
        /// <summary>
        /// A flat list of pairs, spell id then spell level, read two at a time by GetSpellsConfig.
        /// </summary>
        public int[] spells = new int[0];
        public int[] artifacts = new int[0];
        public int[] skillDatas = new int[0];
        /// <summary>
        /// A hero's skill id to its index among the composite skills.
        /// </summary>
        public Dictionary<int, int> compositeSkillIndex = new Dictionary<int, int>();
        /// <summary>
        /// A composite id (artifact or team gid) to its index among the combo bonuses.
        /// </summary>
        public Dictionary<int, int> composeArtIndexMap = new Dictionary<int, int>();
        public Dictionary<int, int> sequenceAniIndex = new Dictionary<int, int>();
        public Dictionary<int, int> walkAniIndex = new Dictionary<int, int>();
        public Dictionary<int, HeroArtifactConfig> artifactConfig = new Dictionary<int, HeroArtifactConfig>();
       
        public bool isHero { get { return type == WarriorCategory.Hero; } }
        public bool isWall { get { return type == WarriorCategory.Wall; } }
        public bool isBlock { get { return type == WarriorCategory.Block; } }
        public bool isSoldier { get { return type == WarriorCategory.Soldier; } }
        public bool isMonster { get { return type == WarriorCategory.Monster; } }
        /// <summary>
        /// True only for soldiers, heroes and monsters; walls, blocks and any other category are
        /// false.
        /// </summary>
        public bool IsAlive { get { return type == WarriorCategory.Soldier ||
                                           type == WarriorCategory.Hero ||
                                           type == WarriorCategory.Monster; } }
        /// <summary>
        /// Hero skill lists come in groups of three, monster ones in groups of four.
        /// </summary>
        public bool IsUsingNonConstBranchSystem { get { return isHero; } }
       
        public int GetSpellIdByIndex(int index)
        {
            if (spellIDs != null && spellIDs.Length > index && index >= 0)
            {
                return spellIDs [index];
            }
            return 0;
        }

        /// <summary>
        /// Base plus growth times level: hp 100, hpUp 10 and level 3 give 130. Both armor kinds
        /// grow by armorUp. Any other ability type gives 0.
        /// </summary>
        public float GetFomula(AbilityType type, int level)
        {

            switch (type)
            {
            case AbilityType.hp:
                return this.hp + this.hpUp * level;
            case AbilityType.attack:
                return this.attack + this.attackUp * level;
            case AbilityType.ap:
                return this.ap + this.apUp * level;
            case AbilityType.physicalArmor:
                return this.physicalArmor + this.armorUp * level;
            case AbilityType.magicArmor:
                return this.magicArmor + this.armorUp * level;
            default:
                return 0;
            }
        }

        /// <summary>
        /// [101, 2, 205, 1] resolves spell 101 at level 2 and spell 205 at level 1. Pairs without a
        /// config are dropped, so the result can be shorter than the pair count. A null list gives
        /// an empty array.
        /// </summary>
        public SpellConfig[] GetSpellsConfig()
        {
            if (spells != null)
            {
                List <SpellConfig> configs = new List <VALRORIO.Configs.SpellConfig>();
                int length = this.spells.Length;
                for (int i = 0; i < length; i += 2)
                {
                    SpellConfig spell = ConfigsManager.Instance.GetSpellConfig(this.spells [i], this.spells [i + 1]);
                    if (spell != null)
                    {
                        configs.Add(spell);
                    }
                }
                return configs.ToArray();
            }
            return new SpellConfig[0];

        }

    }

    public class HeroArtifactConfig
    {
        public int skinID;
        public int configID;
        public int artifactType;
        public int moveSpeed;
        public int attackSpeed;
        public int heroSkillId;
        public int artifactId;
        public int itemSkillId;
        public int artGid;
        public int itemExtraId;
    }
}
