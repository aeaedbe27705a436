using System.Linq;
using com.zenmera.highlordserver.proto.view;
using UnityEngine;
using Xunit;
using static LittleEmpire2.Tests.BuildingTests;

namespace LittleEmpire2.Tests
{
    /// <summary>
    /// The army from the city's buildings, worked as a player does, against the stand-in.
    /// </summary>
    [Collection("Program")]
    public class ArmyTests
    {
        const string Board = "BattleMainUI/Camera/MainPlane/SmallControlBoard/";

        [Fact]
        public void ABarracksRecruitsSoldiersForTheirGoldAndTheyJoinTheArmy()
        {
            NewPlayer();
            PBViewBuilding barracks = Build(10000008);

            Select((float)barracks.centerX, (float)barracks.centerY);
            Press(Menu + "ButtonFeature2");
            Program.RunUntil(() => GameObject.Find("SoldierRecruitment/Soldiers/Grid/SoldierItem(Clone)") != null);
            int gold = User().gold;
            // Two footmen (20 gold, 3 s each) into the queue, then confirmed.
            Press("SoldierRecruitment/Soldiers/Grid/SoldierItem(Clone)");
            Press("SoldierRecruitment/Soldiers/Grid/SoldierItem(Clone)");
            Press("SoldierRecruitment/Ok");
            Program.RunUntil(() => User().gold == gold - 40);
            Program.RunUntil(() => User().army != null && User().army.soldiers.Any(c => c.type == 21000001 && c.count == 2), 20);
        }

        /// <summary>
        /// A building of that type from the building list's third tab, placed where the list puts it,
        /// once its construction has ended.
        /// </summary>
        private static PBViewBuilding Build(int type)
        {
            Press("MainUI/Camera/Panel/BottomRight/ButtonCreate");
            Program.RunUntil(() => GameObject.Find("BuildingList/TabOrnament") != null);
            Press("BuildingList/TabOrnament");
            GameObject.Find("BuildingList/Scroll/Grid").transform.Cast<Transform>()
                .First(t => t.gameObject.activeSelf && t.Find("Name").GetComponent<UILabel>().text == App.Instance.TextMgr.GetMutiText("building_name_" + type)).gameObject.SendMessage("OnClick");
            Program.RunUntil(() => GameObject.Find(CreateMenu + "ButtonCreateOk") != null);
            Wait(2);
            Press(CreateMenu + "ButtonCreateOk");
            Program.RunUntil(() => Buildings().Any(b => b.type == type && b.status == 0), 30);
            if (GameObject.Find(CreateMenu + "ButtonCreateCancel") != null)
            {
                // Another one may be placed: the player stops there.
                Press(CreateMenu + "ButtonCreateCancel");
            }
            Wait(1);
            return Buildings().Single(b => b.type == type);
        }

        [Fact]
        public void TheArenasFormationIsSavedLoadedAndSentAsTheDefenceLayout()
        {
            NewPlayer();
            PBViewHero hero = HeroIntoTheLine();

            PBViewBuilding ground = Build(10000016);

            // Its arena opens the battle screen in the formation mode.
            Select((float)ground.centerX, (float)ground.centerY);
            Press(Menu + "ButtonFeature");
            Program.RunUntil(() => GameObject.Find("ArenaUI/BuildingArmy") != null);
            Press("ArenaUI/BuildingArmy");
            Program.RunUntil(() => GameObject.Find(Board + "AutoFormation") != null, 20);
            Wait(1);
            Press(Board + "AutoFormation");
            Assert.Equal("0", Label("BattleMainUI/Camera/MainPlane/SoldierPanel/Warrior1/Num").text);

            // Saved under a name, cleared, and loaded again.
            Press(Board + "SaveFormation");
            Program.RunUntil(() => GameObject.Find("FormationUI/Scroll/Grid/FormationItem(Clone)") != null);
            Press("FormationUI/Scroll/Grid/FormationItem(Clone)");
            Program.RunUntil(() => GameObject.Find("FormationSetNameUI/OK") != null);
            GameObject.Find("FormationSetNameUI/Name").GetComponent<UIInput>().label.text = "Front";
            Press("FormationSetNameUI/OK");
            Wait(1);
            Press(Board + "ClearFormation");
            Assert.Equal("1", Label("BattleMainUI/Camera/MainPlane/SoldierPanel/Warrior1/Num").text);
            Press(Board + "LoadFormation");
            Program.RunUntil(() => GameObject.Find("FormationUI/Scroll/Grid/FormationItem(Clone)/Name") != null);
            Assert.Equal("Front", Label("FormationUI/Scroll/Grid/FormationItem(Clone)/Name").text);
            Press("FormationUI/Scroll/Grid/FormationItem(Clone)");
            Wait(1);
            Assert.Equal("0", Label("BattleMainUI/Camera/MainPlane/SoldierPanel/Warrior1/Num").text);

            // Confirmed, the stand-in keeps the layout and answers it.
            Press("BattleMainUI/Camera/MainPlane/Confirm");
            Program.RunUntil(() => User().layoutHeros.Any(l => l.id == hero.id));
        }
    }
}
