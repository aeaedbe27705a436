using UnityEngine;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Per-hero battle state. Defaults describe a live, valid hero at home with no position (pos
    /// -1).
    /// </summary>
    public class BattleHeroInfo
    {
        public BattleHeroInfo()
        {
        }
        public PBViewHero hero;
        public bool isDead = false;
        public bool isHome = true;
        public bool isValid = true;
        public bool canFight = true;
        public int pos = -1;
        public int pkValidReason = 0;
        /// <summary>
        /// Slot flags for the hero-to-battle list: an empty slot, the locked slot at the right
        /// (with the user level that unlocks it), and the extra slot at the bottom.
        /// </summary>
        public bool pEmpty = false;
        public bool pEmptyModel = false;
        public bool pEmptyAtBottom = false;
        public bool pEmptyAtRight = false;
        public int unlockLevel = 0;
        public bool HeroItemSelected = false;
        public bool WarriorIsProtected = false;
        public bool NewbieGuideAutoBattle = false;
    }
}
