/*
 * Plain data: a track time and three move times that default to 0.33, 0.66 and 1.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.Camera
{
    class BattleCamAIParam : CameraAIParam
    {        
        public float trackTime;
        public float moveTime1 = 0.33f;
        public float moveTime2 = 0.66f;
        public float moveTime3 = 1f;
    }
}
