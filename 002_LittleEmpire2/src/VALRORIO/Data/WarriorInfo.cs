using VALRORIO.Configs;

namespace VALRORIO.Data
{
    /// <summary>
    /// One unit of an army as a playback stores it: its type and level, its tech segment and its
    /// cell on the formation grid. Column 0 is the column next to the centre line on both sides.
    /// The first row of its data is {category, libId, level, techId, origineX, origineY, extra};
    /// HeroInfo adds four rows after it.
    /// </summary>
    public class WarriorInfo : PlaybackElem
    {
        public int libId;
        public int level;
        public int techId;
        /// <summary>
        /// The cell the unit was placed on; Column and Row start there and may be moved by the
        /// army (the base is put behind the last column).
        /// </summary>
        public int origineX;
        public int origineY;
        /// <summary>
        /// The hp of a wall; 0 for every other unit.
        /// </summary>
        public int wallHp;
        /// <summary>
        /// The id of the warrior that killed this unit, 0 while it lives.
        /// </summary>
        public int killerID;
        public bool isManualLock;
        /// <summary>The camp the unit's model is shown in; the battle itself does not read it.</summary>
        public int camp;
        protected WarriorCategory category;
        private WarriorConfig config;

        public WarriorInfo()
        {
        }

        protected WarriorInfo(WarriorCategory category, int libId, int level, int techId, int column, int row)
        {
            this.category = category;
            this.libId = libId;
            this.level = level;
            this.techId = techId;
            this.SetPosition(column, row);
        }

        public int Column { get; set; }

        public int Row { get; set; }

        /// <summary>
        /// -1 marks a unit that has no slot in the formation, such as a summoned ghost.
        /// </summary>
        public int SlotIndex { get; set; }

        public WarriorConfig Config
        {
            get
            {
                if (this.config == null)
                {
                    this.config = this.LoadConfig();
                }
                return this.config;
            }
        }

        public int Width
        {
            get { return this.Config.width; }
        }

        public int Height
        {
            get { return this.Config.height; }
        }

        /// <summary>
        /// The vertical centre of the unit, in cells.
        /// </summary>
        public float Y
        {
            get { return this.Row + this.Height * 0.5f; }
        }

        public bool isHero
        {
            get { return this.category == WarriorCategory.Hero; }
        }

        public bool isSoldier
        {
            get { return this.category == WarriorCategory.Soldier; }
        }

        public bool isMonster
        {
            get { return this.category == WarriorCategory.Monster; }
        }

        public bool IsWall
        {
            get { return this.category == WarriorCategory.Wall; }
        }

        /// <summary>
        /// The wall is the army's base: losing it loses the battle.
        /// </summary>
        public bool IsBase
        {
            get { return this.IsWall; }
        }

        /// <summary>
        /// A non-zero value replaces the configured hp of the unit.
        /// </summary>
        internal float hpAbility_
        {
            get { return this.wallHp; }
        }

        /// <summary>
        /// Tie-breakers for target sorting, so units at the same distance are always taken in the
        /// same order.
        /// </summary>
        public float sortWeight
        {
            get { return this.origineY; }
        }

        public float subSortWeight
        {
            get { return this.origineX; }
        }

        /// <summary>
        /// A unit of the given type at the given level, its category taken from its config.
        /// </summary>
        public static WarriorInfo Create(int type, int level, int techId)
        {
            return Create(type, level, techId, 0, 0);
        }

        public static WarriorInfo Create(int type, int level, int techId, int column, int row)
        {
            WarriorConfig cfg = ConfigsManager.Instance.GetWarriorConfig(type, level);
            WarriorInfo info;
            if (cfg != null && cfg.isHero)
            {
                // Hero configs are kept per star grade, so the level found here is its star.
                info = new HeroInfo(type, level, level, column, row);
            }
            else
            {
                info = new WarriorInfo(cfg != null ? cfg.type : WarriorCategory.Soldier, type, level, techId, column, row);
            }
            info.techId = techId;
            return info;
        }

        /// <summary>
        /// Reads one unit written by GetData, starting at index, and moves index past its rows.
        /// The category in its first row decides whether a HeroInfo or a WallInfo is built.
        /// </summary>
        public static WarriorInfo Create(int[][] data, ref int index, int position)
        {
            WarriorInfo info;
            switch ((WarriorCategory)data[index][0])
            {
                case WarriorCategory.Hero:
                    info = new HeroInfo();
                    break;
                case WarriorCategory.Wall:
                    info = new WallInfo();
                    break;
                default:
                    info = new WarriorInfo();
                    break;
            }
            info.SetData(data, ref index, position);
            return info;
        }

        public override void SetData(int[][] data, ref int startIndex, int position)
        {
            int[] row = data[startIndex++];
            this.category = (WarriorCategory)row[0];
            this.libId = row[1];
            this.level = row[2];
            this.techId = row[3];
            this.SetPosition(row[4], row[5]);
            this.SetExtra(row[6]);
            this.config = null;
        }

        public override int[][] GetData()
        {
            return new int[][]
            {
                new int[] { (int)this.category, this.libId, this.level, this.techId, this.origineX, this.origineY, this.GetExtra() },
            };
        }

        /// <summary>
        /// The spells of the unit's config; units whose config is missing have none.
        /// </summary>
        public virtual SpellConfig[] GetSpells()
        {
            WarriorConfig cfg = this.Config;
            return cfg != null ? cfg.GetSpellsConfig() : new SpellConfig[0];
        }

        /// <summary>
        /// True when the two units cover a common cell. With startEmbattle the placed cells are
        /// compared, otherwise the current ones.
        /// </summary>
        public bool Intersect(WarriorInfo other, bool startEmbattle)
        {
            int x1 = startEmbattle ? this.origineX : this.Column;
            int y1 = startEmbattle ? this.origineY : this.Row;
            int x2 = startEmbattle ? other.origineX : other.Column;
            int y2 = startEmbattle ? other.origineY : other.Row;
            return x1 < x2 + other.Width && x2 < x1 + this.Width && y1 < y2 + other.Height && y2 < y1 + this.Height;
        }

        /// <summary>
        /// The same unit type placed on the same cell, which is how a dead unit is found again in
        /// the army it came from.
        /// </summary>
        public bool SamePosition(WarriorInfo other)
        {
            return other != null && this.libId == other.libId && this.origineX == other.origineX && this.origineY == other.origineY;
        }

        protected virtual int GetExtra()
        {
            return 0;
        }

        protected virtual void SetExtra(int extra)
        {
        }

        protected virtual WarriorConfig LoadConfig()
        {
            return ConfigsManager.Instance.GetWarriorConfig(this.libId, this.level);
        }

        private void SetPosition(int column, int row)
        {
            this.origineX = column;
            this.origineY = row;
            this.Column = column;
            this.Row = row;
        }
    }
}
