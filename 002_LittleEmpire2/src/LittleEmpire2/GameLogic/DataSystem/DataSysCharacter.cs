/*
 * Holds the character data table and the current character selection. A static dictionary maps
 * warrior ids to CharacterData, each of which fetches its warrior config when constructed. That
 * dictionary is shared by every DataSysCharacter, and each new one clears it. Setting
 * SelectedCharacterId recomputes BaseDefine.userInputScreenOffset from the selected character's
 * config width. GridRect describes a block of grid cells used for overlap and equality checks.
 */
using System.Collections.Generic;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using com.zenmera.highlordserver.proto.config;

namespace LittleEmpire2.GameLogic.DataSystem
{
    public class CharacterData
    {
        public CharacterData(int id)
        {
            Id = id;
            m_config = App.Instance.configMgr.GetWarriorConf(Id, 0);
        }
        public int Id;
        public PBWarriorConf m_config;
    }    

    /// <summary>
    /// Cells span x from m_x down to m_x - m_width + 1 and y from m_y up to m_y + m_height - 1.
    /// index is set to (m_x + m_width / 2, m_y + m_height / 2) and stays zero with the empty
    /// constructor.
    /// </summary>
    public class GridRect
    {
        public GridRect(int x, int y, int width, int height)
        {
            m_x = x;
            m_y = y;
            m_width = width;
            m_height = height;
            index = new Vector2(m_x + m_width * 0.5f, m_y + m_height * 0.5f);
        }

        public GridRect()
        {
        }

        /// <summary>
        /// Returns true when any cell of r lies inside this rect, so it tests overlap rather than
        /// full containment. Example: this (5, 0, 2, 2) covers x 4 to 5 and y 0 to 1; r (6, 1, 2,
        /// 1) covers cells (6, 1) and (5, 1), and (5, 1) gives true.
        /// </summary>
        public bool ContainsRect(GridRect r)
        {
            for (int i = r.m_x; i > r.m_x - r.m_width; i--)
            {
                for (int j = r.m_y; j < r.m_y + r.m_height; j++)
                {
                    if (Contains(i,j))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        bool Contains(int x, int y)
        {
            if (x <= m_x && x >= (m_x - m_width + 1) && y >= m_y && y <= m_y + m_height - 1)
            {
                return true;
            }
            return false;
        }

        public bool IsPerfectMatch(GridRect r)
        {
            if (m_x == r.m_x && m_y == r.m_y && m_width == r.m_width && m_height == r.m_height)
            {
                return true;
            }
            return false;
        }

        public int m_x;
        public int m_y;
        public int m_width;
        public int m_height;
        public Vector2 index;
    }

    /// <summary>
    /// A selection holding a hero id and a soldier id; both 0 means nothing is selected.
    /// </summary>
    public class SelectCharacterIDs
    {
        public int heroId = 0;
        public long soldierId = 0;

        public SelectCharacterIDs(long solderid,int heroid)
        {
            heroId = heroid;
            soldierId = solderid;
        }

        public SelectCharacterIDs(SelectCharacterIDs selct)
        {
            heroId = selct.heroId;
            soldierId = selct.soldierId;
        }

        public bool HaveNoData()
        {
            if (heroId == 0 && soldierId == 0)
            {
                return true;
            }
            return false;
        }

        public void Clear()
        {
            heroId = 0;
            soldierId = 0;
        }

        public bool IsHeroData()
        {
            return DataSysUser.IsHero(heroId);
        }
    }

    public class DataSysCharacter : DataSys
    {
        public DataSysCharacter(int sysId)
            :base(sysId)
        {
            // m_GData2s is static, so constructing a new system discards data added through any
            // earlier instance.
            m_GData2s.Clear();
        }

        static SelectCharacterIDs m_SelectedCharacterId = new SelectCharacterIDs(0,0);
        public static SelectCharacterIDs SelectedCharacterId
        {
            get { return DataSysCharacter.m_SelectedCharacterId; }
            set 
            { 
                DataSysCharacter.m_SelectedCharacterId = value;
                UpdateUserInputScreemOffset();
            }
        }

        /// <summary>
        /// With nothing selected, the offset resets to zero. Otherwise id is heroId when set, or
        /// else the gid of the warrior found by soldierId. The x offset is -35 for each unit of
        /// config width beyond 1, so width 3 gives -70, and y comes from
        /// BaseDefine.clickCharacterOffsetY. If no config is found, the previous offset stays.
        /// </summary>
        static void UpdateUserInputScreemOffset()
        {
            if (m_SelectedCharacterId.soldierId == 0 && m_SelectedCharacterId.heroId == 0)
            {
                BaseDefine.userInputScreenOffset = Vector2.zero;
                return;
            }

            int id = 0;
            if (m_SelectedCharacterId.heroId != 0)
            {
                id = m_SelectedCharacterId.heroId;
            }
            else
            {
                DataSysWarrior vo = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
                id = vo.GetHero(m_SelectedCharacterId.soldierId).gid;
            }

            PBWarriorConf wConfig = (DataSysUser.IsHero(id)) ? App.Instance.configMgr.GetHeroConf(m_SelectedCharacterId.soldierId) :
            App.Instance.configMgr.GetWarriorConf(id, 0);
            if (wConfig != null)
            {
                BaseDefine.userInputScreenOffset = new Vector2(-35 * (wConfig.width - 1), BaseDefine.clickCharacterOffsetY);
            }
        }

        /// <summary>
        /// 加载角色数据
        /// </summary>
        /// <param name="data"></param>
        public void AddSoldierData(CharacterData data)
        {
            // A duplicate id is logged and ignored, so the first CharacterData added for an id is
            // kept.
            if (m_GData2s.ContainsKey(data.Id))
            {
                Logger.Log("add soldier data failed: data already in map. id: " + data.Id);
                return;
            }
            m_GData2s.Add(data.Id, data);
        }

        /// <summary>
        /// 清除角色数据
        /// </summary>
        public void ClearSoldierData()
        {
            m_GData2s.Clear();
        }

        /// <summary>
        /// Returns null with a log message when the id is not loaded, so callers must check the
        /// result.
        /// </summary>
        public CharacterData GetSoldierData(int id)
        {
            if (!m_GData2s.ContainsKey(id))
            {
                Logger.Log("no data be found in datamap, id: " + id);
                return null;
            }
            return m_GData2s[id];
        }

        /// <summary>
        /// Copies the ids into a new list; the order follows dictionary enumeration, which is not
        /// guaranteed.
        /// </summary>
        public static List<int> GetAllCanBeUsedCharacters()
        {
            List<int> list = new List<int>();
            foreach (int item in m_GData2s.Keys)
            {
                list.Add(item);
            }
            return list;
        }

        static Dictionary<int, CharacterData> m_GData2s = new Dictionary<int, CharacterData>();
    }
}
