using System.Collections.Generic;

namespace LittleEmpire2.GameLogic.Conf
{
    /// <summary>
    /// One story scene: its lines keyed by sequence, so Lines[1] to Lines[Lines.Count] walk the
    /// scene in order. A scenario id can have several scenes told apart by step.
    /// </summary>
    public class ScenarioConfig
    {
        public int gid;

        public int step;

        public Dictionary<int, ScenarioLineConfig> Lines = new Dictionary<int, ScenarioLineConfig>();

        public ScenarioConfig(int gid, int step)
        {
            this.gid = gid;
            this.step = step;
        }

        /// <summary>
        /// A line with a sequence already present replaces it.
        /// </summary>
        public void AddLine(ScenarioLineConfig line)
        {
            Lines[line.Sequence] = line;
        }
    }
}
