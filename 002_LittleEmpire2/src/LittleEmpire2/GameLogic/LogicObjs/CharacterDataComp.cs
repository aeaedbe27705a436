/*
 * Holds a character's soldier and hero ids and the battle-grid rectangle it fills, and writes
 * itself into DataSysBattleGrid cells while in battle. A rectangle spans rows m_x down to m_x −
 * m_width + 1 and columns m_y up to m_y + m_height − 1. It also keeps a prepare-area Rect for hit
 * tests and can hide the shadow child.
 */
using LittleEmpire2.GameLogic.DataSystem;
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    public class CharacterDataComp : LogicObjComp
    {
        public GameObject   shadowObj;

        /// <summary>
        /// SetCharacterInfo copies ids field by field into this instance instead of keeping the
        /// caller's object.
        /// </summary>
        public SelectCharacterIDs   characterIDs = new SelectCharacterIDs(0, 0);

        public VALRORIO.Warrior  monsterWarrior;

        // 记录本武将占据的网格范围
        public GridRect     gridRect;

        // 标记武将是否有占据网格
        public bool         isInBattle;

        /// <summary>
        /// Camp of an enemy unit shown from a playback, taken from its warrior info.
        /// </summary>
        public int          campType;

        public int prohibitChaneNum;
        // 这是输入的prepare区域挑选点
        private Rect        prepareRect;        

        public void SetCharacterInfo(SelectCharacterIDs characterIDs, bool inBattle)
        {
            this.characterIDs.soldierId = characterIDs.soldierId;
            this.characterIDs.heroId = characterIDs.heroId;
            isInBattle = inBattle;
        }

        public void InitRect(GridRect rect)
        {
            this.gridRect = rect;
            
            // Cells are written only when isInBattle is already set, so SetCharacterInfo has to
            // run before InitRect.
            if (isInBattle)
                SetGridsActive(true);
            
        }

        public bool ContainsRect(GridRect rect)
        {
            if (gridRect == null)
                return false;

            // With m_x 5, width 2, m_y 3 and height 2, this checks cells (5,3), (5,4), (4,3) and
            // (4,4) and returns at the first overlap.
            for (int rg = rect.m_x; rg > rect.m_x - rect.m_width; rg--)
            {
                for (int cl = rect.m_y; cl < rect.m_y + rect.m_height; cl++)
                {
                    if (Contains(rg, cl))
                        return true;
                }
            }

            return false;
        }

        private bool Contains(int row, int col)
        {
            if (row <= this.gridRect.m_x && row >= this.gridRect.m_x - this.gridRect.m_width + 1
                && col >= this.gridRect.m_y && col <= this.gridRect.m_y + this.gridRect.m_height - 1)
                return true;
            return false;
        }

        public void SetGridsActive(bool active)
        {
            if (gridRect == null)
                return;

            DataSysBattleGrid sys = App.Instance.DataSysMgr.GetDataSys(DataSysID.BattleGrid) as DataSysBattleGrid;

            // Each cell receives its own copy of the ids. Passing false still writes the ids but
            // clears putSoldier and lastTarget.
            for (int rg = gridRect.m_x; rg > gridRect.m_x - gridRect.m_width; rg--)
            {
                for (int cl = gridRect.m_y; cl < gridRect.m_y + gridRect.m_height; cl++)
                {
                    BattleGridData data = sys.GetGridData(rg, cl);
                    data.characterInfo = new SelectCharacterIDs(characterIDs);
                    data.putSoldier = active;
                    data.lastTarget = active ? Owner : null;
                }
            }
        }

        public void SetPrepareRect(Rect rect)
        {
            this.prepareRect = rect;
        }

        public bool IsInMyPrepareRect(Vector2 pos)
        {           
            return this.prepareRect.Contains(pos);
        }

        public void HideShadow()
        {
            // Searches only direct children for "shadow(Clone)"; if there is none, nothing
            // happens.
            Transform shadow = Owner.DisplayObject.transform.FindChild("shadow(Clone)");
            if (null != shadow)
                shadow.gameObject.SetActive(false);
        }

    }
}
