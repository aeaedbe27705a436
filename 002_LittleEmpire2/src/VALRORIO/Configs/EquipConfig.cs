namespace VALRORIO.Configs
{
    /// <summary>
    /// An equip's abilities: attrs[i] starts at attrInitValues[i] and grows by attrGrows[i] per
    /// level.
    /// </summary>
    public class EquipConfig
    {
        public readonly int gid;
        public int quality;
        public AbilityType[] attrs = new AbilityType[0];
        public float[] attrInitValues = new float[0];
        public float[] attrGrows = new float[0];

        public EquipConfig(int gid)
        {
            this.gid = gid;
        }

        /// <summary>
        /// For example an initial 100 growing by 10 gives 130 at level 3.
        /// </summary>
        public Ability[] GetAbilities(int level)
        {
            Ability[] ret = new Ability[this.attrs.Length];
            for (int i = 0; i < ret.Length; i++)
            {
                ret[i] = new Ability(this.attrs[i], this.attrInitValues[i] + this.attrGrows[i] * level);
            }
            return ret;
        }
    }
}
