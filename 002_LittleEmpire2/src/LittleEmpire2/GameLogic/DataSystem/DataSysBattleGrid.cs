using UnityEngine;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.LogicObjs;

namespace LittleEmpire2.GameLogic.DataSystem
{
    /// <summary>
    /// Layout constants and the player's placement grid. The grid is indexed [column, row], 10
    /// columns by 6 rows.
    /// </summary>
    public class DataSysBattleGrid : DataSys
    {
        public const int hero_countMax = 6;
        public const int soldier_countMax = 5;

        public const int battle_columnMax = 2;
        public const float battle_cellSize = 0.62f;

        public const int rowCountToPlace = 6;
        public const int columnCountToPlace = 10;

        public const float divisionOffsetX = 4.96f;
        public const float divisionOffsetY = 1.5f;
        public const float divisionOffsetZ = 1.5f;

        /// <summary>
        /// How far a dragged unit is lifted above the finger, as fractions of the screen height: a
        /// base part plus a part per cell of the unit's height. The tuned values are not in this
        /// tree; left at 0 the unit stays under the finger.
        /// </summary>
        public static float MIN_OFFSET_RATIOT_BY_SCREEN_HEIGHT;
        public static float OFFSET_RATIO_BY_FINGER;

        public static int emb_rowCount = 6;
        public static int emb_columnCount = 10;
        public static float emb_maxDis = 0.23f;

        public static int curBattleCellRow;
        public static int curBattleCellCol;

        public static Vector3 battleOriginPos;
        /// <summary>
        /// Corner of the enemy board; its columns run toward +x.
        /// </summary>
        public static Vector3 EnemyOrigin;

        /// <summary>
        /// The usable part of the player's board, read from the user level config when a battle
        /// starts: columns MIN_COL to MAX_COL-1 and rows MIN_ROW to MAX_ROW-1.
        /// </summary>
        public static int MIN_COL = 0;
        public static int MAX_COL = columnCountToPlace;
        public static int MIN_ROW = 0;
        public static int MAX_ROW = rowCountToPlace;
        /// <summary> 战斗场景格子vector信息</summary>
        public static Vector3 vectorPartition;
        public static float deltaPiece_x;
        public static float deltaPiece_y;

        public DataSysBattleGrid(int id)
            : base(id)
        {
            // Only the player grid is filled here. The enemy grid cells stay null, so
            // GetEnemyGridData returns null unless something fills it.
            for (int i = 0; i < columnCountToPlace; i++)
            {
                for (int j = 0; j < rowCountToPlace; j++)
                {
                    gridArr[i, j] = new BattleGridData(i, j);
                }
            }
        }

        public static void ChangeEmbattleSize(int rowCount, int colCount, int columnsPerRow, int dis)
        {

        }

        #region Embattle_Grid

        private BattleGridData[,] gridArr = new BattleGridData[columnCountToPlace, rowCountToPlace];

        private BattleGridData[,] enemyGridArr = new BattleGridData[columnCountToPlace, rowCountToPlace];

        /// <summary>
        /// Indexed as column then row; values outside 0..9 and 0..5 throw.
        /// </summary>
        public BattleGridData GetGridData(int column, int row)
        {
            return gridArr[column, row];
        }

        public BattleGridData GetEnemyGridData(int column, int row)
        {
            return enemyGridArr[column, row];
        }

        public void ClearGridMark()
        {
            for (int i = 0; i < columnCountToPlace; i++)
            {
                for (int j = 0; j < rowCountToPlace; j++)
                {
                    gridArr[i, j].mark = false;
                }
            }
        }

        public void ClearAllGridData()
        {
            for (int i = 0; i < columnCountToPlace; i++)
            {
                for (int j = 0; j < rowCountToPlace; j++)
                {
                    gridArr[i, j].ClearData();
                }
            }
        }
        #endregion Embattle_Grid
    }
}
