using UnityEngine;

namespace LittleEmpire2.GameLogic.DataSystem
{
    /// <summary>
    /// Shared screen offsets for placing a selected character under the player's finger.
    /// </summary>
    public static class BaseDefine
    {
        /// <summary>
        /// Screen pixels a picked character is lifted above the touch point, the same step as the
        /// 35 pixels per unit of width used for the sideways offset.
        /// </summary>
        public const float clickCharacterOffsetY = 35f;

        /// <summary>
        /// Offset of the selected character from the touch point; zero when nothing is selected.
        /// </summary>
        public static Vector2 userInputScreenOffset = Vector2.zero;
    }
}
