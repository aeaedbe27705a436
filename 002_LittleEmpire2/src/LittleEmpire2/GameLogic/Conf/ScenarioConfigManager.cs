using System.Collections.Generic;
using com.zenmera.highlordserver.proto.config;

namespace LittleEmpire2.GameLogic.Conf
{
    /// <summary>
    /// Story scenes built from the scenario rows of the config, one row per line, grouped by
    /// scenario id and step.
    /// </summary>
    public class ScenarioConfigManager
    {
        // Scenario id -> step -> scene
        Dictionary<int, SortedList<int, ScenarioConfig>> scenarioDict = new Dictionary<int, SortedList<int, ScenarioConfig>>();

        public ScenarioConfigManager()
        {
        }

        /// <summary>
        /// Drops the scenes of an earlier config before reading the rows.
        /// </summary>
        public void ParseConfig(List<PBScenarioConf> configs)
        {
            scenarioDict.Clear();
            foreach (PBScenarioConf config in configs)
            {
                SortedList<int, ScenarioConfig> steps;
                if (!scenarioDict.TryGetValue(config.gid, out steps))
                {
                    steps = new SortedList<int, ScenarioConfig>();
                    scenarioDict[config.gid] = steps;
                }

                ScenarioConfig scenario;
                if (!steps.TryGetValue(config.step, out scenario))
                {
                    scenario = new ScenarioConfig(config.gid, config.step);
                    steps[config.step] = scenario;
                }

                scenario.AddLine(new ScenarioLineConfig(config));
            }
        }

        /// <summary>
        /// The scene with the lowest step of the scenario, or null for an unknown id.
        /// </summary>
        public ScenarioConfig QueryConfig(int id)
        {
            SortedList<int, ScenarioConfig> steps;
            if (scenarioDict.TryGetValue(id, out steps) && steps.Count > 0)
            {
                return steps.Values[0];
            }
            return null;
        }

        /// <summary>
        /// Null when the scenario has no scene for that step.
        /// </summary>
        public ScenarioConfig QueryConfig(int id, int step)
        {
            SortedList<int, ScenarioConfig> steps;
            ScenarioConfig scenario;
            if (scenarioDict.TryGetValue(id, out steps) && steps.TryGetValue(step, out scenario))
            {
                return scenario;
            }
            return null;
        }
    }
}
