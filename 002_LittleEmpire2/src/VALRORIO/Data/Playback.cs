using System.Collections.Generic;

namespace VALRORIO.Data
{
    /// <summary>
    /// Everything needed to run a battle again: the versions it ran with, its random seed and
    /// mode, both armies and the player's inputs in frame order.
    /// </summary>
    public class Playback
    {
        public int mVersion;
        public int mConfigVersion;
        public int mSeed;
        public BattleMode mMode;
        public ArmyInfo mLeftArmy;
        public ArmyInfo mRightArmy;
        public Manipulation[] mManips = new Manipulation[0];

        public Playback()
        {
        }

        /// <summary>
        /// Fills the playback from its stored form; the armies are read with the data version.
        /// </summary>
        public void Decode(int version, int configVersion, int seed, BattleMode mode, int[][] left, int[][] right, int[][] manips)
        {
            this.mVersion = version;
            this.mConfigVersion = configVersion;
            this.mSeed = seed;
            this.mMode = mode;
            this.mLeftArmy = DecodeArmy(left, version);
            this.mRightArmy = DecodeArmy(right, version);
            List<Manipulation> list = new List<Manipulation>();
            foreach (int[] row in manips)
            {
                Manipulation manip = Manipulation.Create(row);
                if (manip != null)
                {
                    list.Add(manip);
                }
            }
            this.mManips = list.ToArray();
        }

        /// <summary>
        /// An army stored without rows comes back empty.
        /// </summary>
        private static ArmyInfo DecodeArmy(int[][] data, int version)
        {
            ArmyInfo army = new ArmyInfo();
            if (data != null && data.Length > 0)
            {
                army.Initiate(data, version);
            }
            return army;
        }

        public int[][] GetLeftArmyData()
        {
            return this.mLeftArmy != null ? this.mLeftArmy.GetData() : new int[0][];
        }

        public int[][] GetRightArmyData()
        {
            return this.mRightArmy != null ? this.mRightArmy.GetData() : new int[0][];
        }

        public int[][] GetManipulationsData()
        {
            int[][] ret = new int[this.mManips.Length][];
            for (int i = 0; i < ret.Length; i++)
            {
                ret[i] = this.mManips[i].GetData();
            }
            return ret;
        }
    }
}
