/*
 * Integer ids passed to CameraAI constructors; AdventureChapterCameraAI fixes its own id.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.Camera
{
    public class CamAID
    {
        public const int NormalCamAID = 0;
        public const int BattleCamAID = 1;
        public const int BattleObserveCamAID = 2;
        public const int FPSCamAID = 3;
        public const int AdventureChapterCamAID = 4;
        public const int RaceCamAID = 5;
    }
}
