namespace VALRORIO.Data
{
    /// <summary>
    /// A player input given to a running battle. It is kept in the playback with the frame it
    /// took effect on, so a replay applies it at the same frame. Its data is one row:
    /// {kind, frame, arguments...}.
    /// </summary>
    public abstract class Manipulation
    {
        protected const int AutoSpellKind = 1;
        protected const int TapSpellKind = 2;

        public int mFrame;

        /// <summary>
        /// Applies the input to the battle.
        /// </summary>
        internal abstract void Execute(BattleManager battle);

        protected abstract int[] GetArguments();

        protected abstract void SetArguments(int[] row);

        protected abstract int Kind { get; }

        public int[] GetData()
        {
            int[] args = this.GetArguments();
            int[] row = new int[args.Length + 2];
            row[0] = this.Kind;
            row[1] = this.mFrame;
            args.CopyTo(row, 2);
            return row;
        }

        /// <summary>
        /// Rebuilds a manipulation written by GetData; an unknown kind gives null.
        /// </summary>
        public static Manipulation Create(int[] row)
        {
            Manipulation manip;
            switch (row[0])
            {
                case AutoSpellKind:
                    manip = new AutoSpellManipulation();
                    break;
                case TapSpellKind:
                    manip = new TapSpellManipulation();
                    break;
                default:
                    return null;
            }
            manip.mFrame = row[1];
            manip.SetArguments(row);
            return manip;
        }
    }
}
