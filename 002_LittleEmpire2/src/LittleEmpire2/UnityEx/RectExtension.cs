/*
 * Point-in-rectangle tests that differ only at the border.
 */
using UnityEngine;

namespace LittleEmpire2.UnityEx
{
    public static class RectExtension
    {
        /// <summary>
        /// For rect (0,0,10,10) and point (10,5), this returns true while ContainsExcludeEdge
        /// returns false.
        /// </summary>
        public static bool ContainsIncludeEdge(this Rect rect, Vector2 point)
        {
            return rect.xMin <= point.x && rect.xMax >= point.x && rect.yMin <= point.y && rect.yMax >= point.y;
        }

        public static bool ContainsExcludeEdge(this Rect rect, Vector2 point)
        {
            return rect.xMin < point.x && rect.xMax > point.x && rect.yMin < point.y && rect.yMax > point.y;
        }
    }
}
