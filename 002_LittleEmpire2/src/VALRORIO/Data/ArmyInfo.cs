/*
 * Describes one side of a battle and serializes it to and from nested int arrays as a
 * PlaybackElem. All warriors sit in one list, heroes also sit in their own list, and at most one
 * wall is kept. AddWarrior is the single entry point that keeps these in step. SetData reads a
 * warrior block, a tech block and optional recommended buildings, and GetData writes them back in
 * that order. Merge adds another army's non-wall warriors that do not intersect existing ones.
 */
using System.Collections.Generic;
namespace VALRORIO.Data
{
    using VALRORIO.Configs;
    public class ArmyInfo : PlaybackElem
    {
        /// <summary>
        /// The first wall added. AddWarrior drops any later wall.
        /// </summary>
        WallInfo wallInfo;
        /// <summary>
        /// Every entry here is also in warriors, since AddWarrior adds heroes to both lists.
        /// </summary>
        List<HeroInfo> heroInfos = new List<HeroInfo>();
        List<WarriorInfo> warriors = new List<WarriorInfo>();
        TechSegment[] techSegments;
        int[] recommandedBuildings;

        public ArmyInfo()
        {
        }

        /// <summary>
        /// A wall is only created when wallHp is above zero.
        /// </summary>
        public ArmyInfo(int wallHp, TechSegment[] techsegs, int[] recommandBuildings)
        {
            this.SetWallHp(wallHp);
            this.techSegments = techsegs;
            this.RecommandedBuildings = recommandBuildings;
        }

        public TechSegment[] TechSegments 
        {
            get
            {
                return techSegments;
            }
            set
            {
                this.techSegments = value;
            }
        }

        public List<WarriorInfo> Warriors
        {
            get
            {
                return warriors;
            }
        }

        public int[] RecommandedBuildings 
        {
            get
            {
                return recommandedBuildings;
            }
            set
            {
                recommandedBuildings = value;
            }
        }

        /// <summary>
        /// Parses from the start of data. A null array leaves the army unchanged.
        /// </summary>
        public void Initiate(int[][] data, int position)
        {
            if (data == null)
                return;
            int i = 0;
            this.SetData(data, ref i, position);
        }

        /// <summary>
        /// A second wall returns early, so it is kept out of warriors as well as wallInfo.
        /// </summary>
        public void AddWarrior(WarriorInfo warriorInfo)
        {
            if (warriorInfo is HeroInfo)
            {
                this.heroInfos.Add((HeroInfo)warriorInfo);
            }
            else if (warriorInfo.IsWall)
            {
                if (this.wallInfo == null)
                {
                    this.wallInfo = (WallInfo)warriorInfo;
                }
                else
                {
                    return;
                }
            }
            this.warriors.Add(warriorInfo);
        }

        /// <summary>
        /// Hp of zero or less is ignored. Otherwise the existing wall is updated, or a new wall is
        /// added.
        /// </summary>
        public void SetWallHp(int hp)
        {
            if (hp > 0)
            {
                if (this.wallInfo != null)
                {
                    this.wallInfo.wallHp = hp;
                }
                else
                {
                    this.AddWarrior(new WallInfo(hp));
                }
            }
        }

        public int GetHeroCount()
        {
            // From Hero list
            return this.heroInfos.Count;
        }

        /// <summary>
        /// An index at or past the hero count gives null.
        /// </summary>
        public HeroInfo GetHero(int index)
        {
            // From Hero list
            if (index < this.heroInfos.Count)
            {
                return this.heroInfos[index];
            }
            return null;
        }

        /// <summary>
        /// Walls in the newer army are skipped, and each other warrior is offered to the private
        /// Merge. The flag is passed on as startEmbattble.
        /// </summary>
        public void Merge(ArmyInfo newer, bool forFailed)
        {
            foreach (WarriorInfo w in newer.warriors)
            {
                if (!w.IsWall)
                {
                    Merge(w, forFailed);
                }
            }
        }

        /// <summary>
        /// The newer warrior is added only when Intersect returns false against every existing
        /// warrior.
        /// </summary>
        private void Merge(WarriorInfo newer, bool startEmbattble)
        {
            foreach (WarriorInfo w in warriors)
            {
                if (w.Intersect(newer, startEmbattble))
                {
                    return;
                }
            }
            AddWarrior(newer);
        }

        /// <summary>
        /// Collects each element's own GetData output and compacts it with CompactToIntsInts. A
        /// null collection gives an empty array.
        /// </summary>
        static int[][] GetData<T>(ICollection<T> warriors) where T : PlaybackElem
        {
            if (warriors == null)
            {
                return new int[0][];
            }

            int[][][] temps = new int[warriors.Count][][];
            int index = 0;
            foreach (PlaybackElem warrior in warriors)
            {
                temps[index++] = warrior.GetData();
            }
            return CompactToIntsInts(temps);
        }

        /// <summary>
        /// Consumes two entries, warriors then techs, and a third for recommended buildings only if
        /// data has more entries. startIndex is advanced past what was read.
        /// </summary>
        override public void SetData(int[][] data, ref int startIndex, int position)
        {
            int[][] warriorData = ToIntsInts(data [startIndex++]);
            int[][] techData = ToIntsInts(data [startIndex++]);

            this.RecommandedBuildings = startIndex < data.Length ? data [startIndex++] : null;

            InitiateWarriors(warriorData, position);
            InitiateTechSegments(techData, position);
        }

        /// <summary>
        /// The third entry is always written, as an empty array when there are none. After a round
        /// trip, null recommended buildings therefore come back as an empty array.
        /// </summary>
        public override int[][] GetData()
        {
            int[][] tempWarriors = GetData<WarriorInfo>( this.warriors );
            int[][] tempTechs = GetData<TechSegment>( this.techSegments );
            return new int[][]
            {
                ToInts (tempWarriors),
                ToInts (tempTechs),
                recommandedBuildings ?? new int[0],
            };
        }

        /// <summary>
        /// Matches on libId, not on the category.
        /// </summary>
        public List<WarriorInfo> GetWarriorsByType(int warriorType)
        {
            List<WarriorInfo> warriorInfos = new List<WarriorInfo>();

            if (warriors != null)
            {
                foreach (WarriorInfo warrior in warriors)
                {
                    if (warrior.libId == warriorType)
                    {
                        warriorInfos.Add(warrior);
                    }
                }
            }

            return warriorInfos;
        }

        /// <summary>
        /// Relies on WarriorInfo.Create advancing j past each record it reads. Walls past the first
        /// are dropped by AddWarrior.
        /// </summary>
        void InitiateWarriors(int[][] data, int position)
        {
            int j = 0;
            while (j < data.Length)
            {
                this.AddWarrior(WarriorInfo.Create(data, ref j, position));
            }
        }

        /// <summary>
        /// Replaces any existing segments with those parsed.
        /// </summary>
        void InitiateTechSegments(int[][] data, int position)
        {
            List<TechSegment> segments = new List<TechSegment>();
            int i = 0;
            while (i < data.Length)
            {
                TechSegment segment = new TechSegment();
                segment.SetData(data, ref i, position);
                segments.Add(segment);
            }
            this.techSegments = segments.ToArray();
        }


        /// <summary>
        /// Returns null when there are no segments or the position is out of range.
        /// </summary>
        public TechSegment GetTechSegment(int position)
        {
            if (techSegments != null && position >= 0 && position < techSegments.Length)
            {
                return techSegments[position];
            }
            return null;
        }
    }


}
