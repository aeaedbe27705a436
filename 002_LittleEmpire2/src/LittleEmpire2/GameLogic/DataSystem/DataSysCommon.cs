/*
 * Declares the common data system, created by id through the DataSys base, with a static entry
 * point that receives a PBCommonResponse.
 */
using com.zenmera.highlordserver.proto.rpc;

namespace LittleEmpire2.GameLogic.DataSystem
{
    public class DataSysCommon : DataSys
    {
        public DataSysCommon(int sysId) : base(sysId)
        {
        }

        public static void PaseMessageCommonResponse(PBCommonResponse response)
        {
            if (response.city != null)
            {
                if (response.city.tavern != null)
                {

                }
                if (response.city != null)
                {

                }
            }
        }
    }
}
