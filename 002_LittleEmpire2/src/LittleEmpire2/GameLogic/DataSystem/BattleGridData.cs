/*
 * One cell of a battle placement board. It keeps its column and row, the scene object shown for
 * it, and per-cell placement state. Setting go caches that object's GameBoardPiece, and setting
 * putSoldier switches the piece's look. ClearData resets the cell through the putSoldier setter,
 * so the piece's visual goes back to normal too.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;

namespace LittleEmpire2.GameLogic.DataSystem
{
    public class BattleGridData
    {
        int m_column;
        int m_row;
        GameObject m_go;
        bool m_putSoldier = false;

        public GameBoardPiece gbPiece;
        public bool mark = false;
        public int step;
        public int movePosData;
        public LogicObj lastTarget;
        public SelectCharacterIDs characterInfo = new SelectCharacterIDs(0, 0);

        public BattleGridData(int i, int j)
        {
            m_column = i;
            m_row = j;
        }

        public GameObject go
        {
            set
            {
                m_go = value;
                if (m_go != null)
                    gbPiece = m_go.GetComponent<GameBoardPiece>();
            }
            get
            {
                return m_go;
            }
        }
        
        public bool putSoldier
        {
            // Without a scene object only the flag changes. Otherwise the cached piece is
            // switched, and clearing the cell also drops lastTarget.
            set
            {
                m_putSoldier = value;
                if (null == m_go)
                    return;
                if (m_putSoldier)
                    gbPiece.PutSoldierOn();
                else
                {
                    gbPiece.BackToNormal();
                    lastTarget = null;
                }
            }
            get
            {
                return m_putSoldier;
            }
        }

        public void ClearData()
        {
            putSoldier = false;
            mark = false;
            lastTarget = null;
            characterInfo = new SelectCharacterIDs(0, 0);
        }
    }
}
