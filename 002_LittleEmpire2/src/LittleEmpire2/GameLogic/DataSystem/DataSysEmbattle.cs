using com.zenmera.framework.ui;
using VALRORIO.Data;
using UnityEngine;
using com.nucleus.commonruntime.cs.bachelor;
using com.zenmera.highlordserver.proto.config;

namespace LittleEmpire2.GameLogic.DataSystem
{
    public class DataSysEmbattle : DataSys
    {
        public DataSysEmbattle(int sysId)
            : base(sysId)
        {
        }

        /// <summary>
        /// Spacing between formation grid cells, in world units.
        /// </summary>
        public static float gridDistance = 50f;     
    }
}
