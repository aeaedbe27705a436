/*
 * Builds a skill description text key from the skill's gid and level, then resolves it through the
 * text manager. The key uses level plus one, padded to two digits: gid 5 with level 0 gives
 * "skill_501".
 */
using com.zenmera.highlordserver.proto.config;

namespace LittleEmpire2.GameLogic.Conf.Extension
{
    public static class PBSkillConfExtension
    {
        public static string GetDescription(this PBSkillConf conf, int level)
        {
            return App.Instance.TextMgr.GetMutiText(string.Format("skill_{0}{1:00}", conf.gid, level + 1));
        }
    }
}
