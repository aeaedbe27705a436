using VALRORIO.Configs;

namespace VALRORIO.Data
{
    /// <summary>
    /// The city wall of an army, its base. It has no unit type of its own: its config is built
    /// here, a unit that neither moves nor casts, with wallHp as its hp.
    /// </summary>
    public class WallInfo : WarriorInfo
    {
        internal WallInfo()
        {
        }

        public WallInfo(int hp)
            : base(WarriorCategory.Wall, 0, 0, 0, 0, 0)
        {
            this.wallHp = hp;
        }

        protected override int GetExtra()
        {
            return this.wallHp;
        }

        protected override void SetExtra(int extra)
        {
            this.wallHp = extra;
        }

        /// <summary>
        /// Each wall gets its own config, because the army resizes it to cover every row.
        /// </summary>
        protected override WarriorConfig LoadConfig()
        {
            WarriorConfig cfg = new WarriorConfig();
            cfg.type = WarriorCategory.Wall;
            cfg.width = 1;
            cfg.height = 1;
            cfg.moveSpeed = 0;
            cfg.talents = new Ability[0];
            return cfg;
        }
    }
}
