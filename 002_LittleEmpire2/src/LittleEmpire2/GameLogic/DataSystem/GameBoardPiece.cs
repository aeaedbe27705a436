using UnityEngine;

namespace LittleEmpire2.GameLogic.DataSystem
{
    /// <summary>
    /// The visible cell of the embattle grid. It tints its renderer to show whether a soldier
    /// stands on it, whether a dragged unit covers it, or whether that unit does not fit there.
    /// </summary>
    public class GameBoardPiece : MonoBehaviour
    {
        public Color NormalColor = new Color(1f, 1f, 1f, 0.3f);
        public Color SoldierOnColor = new Color(0f, 1f, 0f, 0.5f);
        public Color EnterColor = new Color(1f, 1f, 0f, 0.6f);
        public Color EnterOccupiedColor = new Color(1f, 0.5f, 0f, 0.6f);
        public Color NotEnoughColor = new Color(1f, 0f, 0f, 0.6f);

        public void PutSoldierOn()
        {
            SetColor(SoldierOnColor);
        }

        public void BackToNormal()
        {
            SetColor(NormalColor);
        }

        /// <summary>
        /// The dragged unit would cover this cell; occupied tells whether a soldier already stands
        /// on it.
        /// </summary>
        public void InputEnter(bool occupied)
        {
            SetColor(occupied ? EnterOccupiedColor : EnterColor);
        }

        /// <summary>
        /// The dragged unit would cover this cell but does not fit on the grid from here.
        /// </summary>
        public void NotEnoughGrid()
        {
            SetColor(NotEnoughColor);
        }

        private void SetColor(Color color)
        {
            Renderer pieceRenderer = GetComponentInChildren<Renderer>();
            if (pieceRenderer != null)
            {
                pieceRenderer.material.color = color;
            }
        }
    }
}
