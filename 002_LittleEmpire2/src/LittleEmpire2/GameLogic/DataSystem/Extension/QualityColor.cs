using UnityEngine;

namespace LittleEmpire2.GameLogic.DataSystem.Extension
{
    /// <summary>
    /// Name colour by config quality, the palette the hero screens use: 0 and 1 white, 2 green,
    /// 3 blue, 4 and 5 purple; any other value is white.
    /// </summary>
    internal static class QualityColor
    {
        public static Color Get(int quality)
        {
            switch (quality)
            {
                case 2:
                    return new Color(111f / 255f, 225f / 255f, 93f / 255f);
                case 3:
                    return new Color(40f / 255f, 169f / 255f, 225f / 255f);
                case 4:
                case 5:
                    return new Color(188f / 255f, 43f / 255f, 255f / 255f);
            }
            return Color.white;
        }
    }
}
