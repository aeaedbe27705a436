/*
 * Read-only options for AdventureChapterCameraAI.Active. They set whether the camera zooms in from
 * far away (default true) and whether it returns from a chapter and settles at once (default
 * false). They also give the station index to start at, where null keeps the previous target.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.Camera
{
    class AdventureChapterCameraParam : CameraAIParam
    {
        private bool moveAway;
        private bool backFromChapter;
        private int? islandIndex;

        public AdventureChapterCameraParam(bool moveAway = true, bool backFromChapter = false, int? islandIndex = null)
        {
            MoveAway = moveAway;
            BackFromChapter = backFromChapter;
            IslandIndex = islandIndex;
        }

        public bool MoveAway
        {
            get { return moveAway; }
            private set { moveAway = value; }
        }

        public bool BackFromChapter
        {
            get { return backFromChapter; }
            private set { backFromChapter = value; }
        }

        public int? IslandIndex
        {
            get { return islandIndex; }
            private set { islandIndex = value; }
        }
    }
}
