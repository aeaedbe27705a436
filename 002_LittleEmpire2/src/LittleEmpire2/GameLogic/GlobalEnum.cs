/*
 * Exposes a hero status value, Dead, as a static field shared without an instance.
 */
using com.zenmera.highlordserver.proto.config;

namespace LittleEmpire2.GameLogic
{
    public class GlobalEnum
    {
	 public static PBGlobalEnumConf.PBHeroStatus Dead;
    }
}
