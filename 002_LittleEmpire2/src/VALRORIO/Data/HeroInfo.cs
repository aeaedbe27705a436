using System.Collections.Generic;
using VALRORIO.Configs;

namespace VALRORIO.Data
{
    /// <summary>
    /// A hero of an army: a WarriorInfo with a star grade, its learned skills and what it wears.
    /// The arrays are flat: heroSkillInfo, equipDatas and artifactData hold (gid, level) pairs,
    /// equipGemDatas holds (equip gid, gem gid, gem level) triples. Its data is the WarriorInfo
    /// row followed by one row for each of those four arrays.
    /// </summary>
    public class HeroInfo : WarriorInfo
    {
        public int star;
        public int[] heroSkillInfo = new int[0];
        public int[] equipDatas = new int[0];
        public int[] artifactData = new int[0];
        public int[] equipGemDatas = new int[0];

        internal HeroInfo()
        {
        }

        public HeroInfo(int gid, int level, int star)
            : this(gid, level, star, 0, 0)
        {
        }

        public HeroInfo(int gid, int level, int star, int column, int row)
            : base(WarriorCategory.Hero, gid, level, 0, column, row)
        {
            this.star = star;
        }

        /// <summary>
        /// False for an empty hero record, one that names no hero.
        /// </summary>
        public bool HasValue
        {
            get { return this.libId > 0; }
        }

        public override void SetData(int[][] data, ref int startIndex, int position)
        {
            base.SetData(data, ref startIndex, position);
            this.heroSkillInfo = data[startIndex++];
            this.equipDatas = data[startIndex++];
            this.artifactData = data[startIndex++];
            this.equipGemDatas = data[startIndex++];
        }

        public override int[][] GetData()
        {
            return CompactToIntsInts(new int[][][]
            {
                base.GetData(),
                new int[][] { this.heroSkillInfo, this.equipDatas, this.artifactData, this.equipGemDatas },
            });
        }

        /// <summary>
        /// The equips at their levels, followed by the artifacts; items with no config are left
        /// out.
        /// </summary>
        public AttachmentConfig[] GetEquips()
        {
            List<AttachmentConfig> ret = new List<AttachmentConfig>();
            for (int i = 0; i + 1 < this.equipDatas.Length; i += 2)
            {
                EquipConfig equip = ConfigsManager.Instance.GetEquipConfig(this.equipDatas[i]);
                if (equip != null)
                {
                    AttachmentConfig attach = new AttachmentConfig();
                    attach.Initiate(equip.gid, equip.GetAbilities(this.equipDatas[i + 1]));
                    ret.Add(attach);
                }
            }
            foreach (ArtifactConfig artifact in this.GetArtifacts())
            {
                ret.Add(artifact);
            }
            return ret.ToArray();
        }

        public AttachmentConfig[] GetGems()
        {
            List<AttachmentConfig> ret = new List<AttachmentConfig>();
            for (int i = 0; i + 2 < this.equipGemDatas.Length; i += 3)
            {
                AttachmentConfig gem = ConfigsManager.Instance.GetGemConfig(this.equipGemDatas[i + 1], this.equipGemDatas[i + 2]);
                if (gem != null)
                {
                    ret.Add(gem);
                }
            }
            return ret.ToArray();
        }

        /// <summary>
        /// The config's spells, with each learned skill replacing the config's entry of the same
        /// id at the learned level or added after them, and the artifacts' passive spells last.
        /// </summary>
        public override SpellConfig[] GetSpells()
        {
            List<SpellConfig> ret = new List<SpellConfig>(base.GetSpells());
            for (int i = 0; i + 1 < this.heroSkillInfo.Length; i += 2)
            {
                SpellConfig spell = ConfigsManager.Instance.GetSpellConfig(this.heroSkillInfo[i], this.heroSkillInfo[i + 1]);
                if (spell != null)
                {
                    int index = ret.FindIndex(delegate (SpellConfig s) { return s.configID == spell.configID; });
                    if (index >= 0)
                    {
                        ret[index] = spell;
                    }
                    else
                    {
                        ret.Add(spell);
                    }
                }
            }
            foreach (ArtifactConfig artifact in this.GetArtifacts())
            {
                if (artifact.passive != null)
                {
                    ret.Add(artifact.passive);
                }
            }
            return ret.ToArray();
        }

        protected override int GetExtra()
        {
            return this.star;
        }

        protected override void SetExtra(int extra)
        {
            this.star = extra;
        }

        /// <summary>
        /// Hero configs are kept per star grade.
        /// </summary>
        protected override WarriorConfig LoadConfig()
        {
            return ConfigsManager.Instance.GetWarriorConfig(this.libId, this.star);
        }

        private List<ArtifactConfig> GetArtifacts()
        {
            List<ArtifactConfig> ret = new List<ArtifactConfig>();
            for (int i = 0; i + 1 < this.artifactData.Length; i += 2)
            {
                ArtifactConfig artifact = ConfigsManager.Instance.GetArtifactConfig(this.artifactData[i], this.artifactData[i + 1]);
                if (artifact != null)
                {
                    ret.Add(artifact);
                }
            }
            return ret;
        }
    }
}
