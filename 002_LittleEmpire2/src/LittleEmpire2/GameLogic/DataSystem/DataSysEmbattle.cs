/*
 * Declares the embattle data system and a shared static gridDistance of 50, readable without an
 * instance.
 */
using VALRORIO.Data;
using UnityEngine;
using com.zenmera.highlordserver.proto.config;

namespace LittleEmpire2.GameLogic.DataSystem
{
    public class DataSysEmbattle : DataSys
    {
        public DataSysEmbattle(int sysId)
            : base(sysId)
        {
        }

        public static float gridDistance = 50f;     
    }
}
