/*
 * These tests drive the client through its screens as a player would, with the helpers reached
 * through the static import of BuildingTests. Each fact starts a fresh account with NewPlayer,
 * puts up a building with Build, selects it on the map and presses its menu buttons. After each
 * step it waits with Program.RunUntil until the user data shows the answer to the request. Build
 * is internal static so other test classes can reuse it. The Collection attribute puts these tests
 * in xUnit's "Program" collection, so they do not run in parallel with other tests in that
 * collection.
 */
using System.Linq;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.DataSystem;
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
        /// <summary>
        /// Path prefix of the battle screen's control board, which holds the formation buttons used
        /// below.
        /// </summary>
        const string Board = "BattleMainUI/Camera/MainPlane/SmallControlBoard/";

        [Fact]
        public void ARecruitPastThePopulationIsRefusedWithTheClientsMessage()
        {
            // The new account starts with 10 population and 1000 gold, and the later gold and
            // population checks are counted from these.
            NewPlayer();
            PBViewBuilding barracks = Build(10000008);
            // Selecting the building at its centre brings up the map menu whose buttons sit under
            // Menu.
            Select((float)barracks.centerX, (float)barracks.centerY);
            Press(Menu + "ButtonFeature2");
            // The recruitment grid fills only after the screen opens, so pressing earlier would
            // find no row; the later check on type 21000001 shows the first row found holds
            // footmen.
            Program.RunUntil(() => GameObject.Find("SoldierRecruitment/Soldiers/Grid/SoldierItem(Clone)") != null);
            // Ten footmen (2 each) take the whole population (10 of the start and 10 of the residence),
            // sped up for mojo.
            for (int i = 0; i < 10; i++)
            {
                Press("SoldierRecruitment/Soldiers/Grid/SoldierItem(Clone)");
            }
            Press("SoldierRecruitment/Ok");
            // Waiting for the population to reach 20 makes sure the recruit queue exists before
            // the speed-up is pressed.
            Program.RunUntil(() => User().usedPopulation == 20);
            Select((float)barracks.centerX, (float)barracks.centerY);
            Press(Menu + "ButtonSpeedup");
            // The speed-up asks for confirmation in a common dialog, and its Ok spends the mojo.
            Program.RunUntil(() => GameObject.Find("CommonDialogUI/Ok") != null);
            Press("CommonDialogUI/Ok");
            // The footmen count as soldiers only once the speed-up has ended their training.
            Program.RunUntil(() => User().army.soldiers.Any(c => c.type == 21000001 && c.count == 10));

            // The castle lists them, and a row's information screen shows them.
            Select(-10, 10);
            // The castle sits at (-10, 10), and its first feature button opens the castle's
            // soldier list.
            Press(Menu + "ButtonFeature");
            Program.RunUntil(() => GameObject.Find("CastleUI/Soldiers/Grid/SoldierItem(Clone)") != null);
            Press("CastleUI/Soldiers/Grid/SoldierItem(Clone)");
            Program.RunUntil(() => GameObject.Find("SoldierInfomation/Close") != null);
            Assert.Equal(App.Instance.TextMgr.GetMutiText("soldier_name_21000001"), Label("SoldierInfomation/Name").text);
            // text_524 is a template whose {0} is filled with the count, here 10.
            Assert.Equal(App.Instance.TextMgr.GetMutiText("text_524").Replace("{0}", "10"), Label("SoldierInfomation/Num").text);
            Press("SoldierInfomation/Close");
            Press("CastleUI/Close");

            // A one-second pause before the barracks is selected again.
            Wait(1);
            Select((float)barracks.centerX, (float)barracks.centerY);
            Press(Menu + "ButtonFeature2");
            Program.RunUntil(() => GameObject.Find("SoldierRecruitment/Soldiers/Grid/SoldierItem(Clone)") != null);
            Press("SoldierRecruitment/Soldiers/Grid/SoldierItem(Clone)");
            // The population is now 20 of 20, so one more footman is refused and the client shows
            // a toast instead of queuing it.
            Program.RunUntil(() => GameObject.Find("ToastUI(Clone)/Camera/Message") != null);
            Assert.Equal(App.Instance.TextMgr.GetMutiText("text_186"), Label("ToastUI(Clone)/Camera/Message").text);

            // The army is the account's: another account's login shows none, its own brings it back.
            string key = Accounts.GetLastLoginUserAccount().email;
            // A second fresh account has an empty army, which shows the soldiers belong to the
            // first account.
            NewPlayer();
            Assert.Empty(User().army.soldiers);
            // The email kept from the first account logs it back in.
            LoginAs(key);
            Assert.Contains(User().army.soldiers, c => c.type == 21000001 && c.count == 10);
        }

        [Fact]
        public void ARecruitPastTheGoldOffersTheGoldChest()
        {
            NewPlayer();
            PBViewBuilding barracks = Build(10000008);
            int gold = User().gold;
            Select((float)barracks.centerX, (float)barracks.centerY);
            Press(Menu + "ButtonFeature2");
            Program.RunUntil(() => GameObject.Find("SoldierRecruitment/Soldiers/Grid/SoldierItem(Clone)") != null);
            // Bowmen cost 400 each: the gold pays for two, the third offers the gold chest.
            GameObject bowman = GameObject.Find("SoldierRecruitment/Soldiers/Grid").transform.Cast<Transform>()
                .Single(t => t.Find("GoldLabel").GetComponent<UILabel>().text == "400").gameObject;
            // Rows all share the name SoldierItem(Clone), so OnClick is sent to the chosen row's
            // object directly rather than through a path.
            for (int i = 0; i < 3; i++)
            {
                bowman.SendMessage("OnClick");
                // Two frames let each click be handled before the next one, so the third click
                // sees the gold already used up.
                Frames(2);
            }
            Program.RunUntil(() => GameObject.Find("ShopCountUI/Window/Ok") != null);
            // Only two bowmen are queued; the third click opened the gold chest's count screen
            // instead.
            Assert.Equal("2", Label("SoldierRecruitment/Recruitment/Grid/RecruitmentItem(Clone)/Num").text);
            // The chest (500 gold) is bought, and the two are paid for.
            Press("ShopCountUI/Window/Ok");
            Program.RunUntil(() => User().gold == gold + 500);
            Press("SoldierRecruitment/Ok");
            // Two bowmen take 10 population (5 each) and 2 × 400 = 800 gold, paid out of the 500
            // from the chest as well.
            Program.RunUntil(() => User().usedPopulation == 10 && User().gold == gold + 500 - 800);
            // Without a speed-up the bowmen finish on their own time, hence the longer limit.
            Program.RunUntil(() => User().army.soldiers.Any(c => c.type == 21000002 && c.count == 2), 20);
        }

        [Fact]
        public void ATrainingInstituteUpgradesASoldierForGold()
        {
            NewPlayer();
            PBViewBuilding institute = Build(10000011);
            Select((float)institute.centerX, (float)institute.centerY);
            Press(Menu + "ButtonFeature2");
            Program.RunUntil(() => GameObject.Find("SoldierUpgrade/Soldiers/Grid/SoldierUpgradeItem(Clone)") != null);
            Assert.Equal("Lv 1", Label("SoldierUpgrade/Soldiers/Grid/SoldierUpgradeItem(Clone)/Level").text);
            int gold = User().gold;
            Press("SoldierUpgrade/Soldiers/Grid/SoldierUpgradeItem(Clone)");
            Program.RunUntil(() => GameObject.Find("SoldierUpgradeInfo/Ok") != null);
            Press("SoldierUpgradeInfo/Ok");
            // The 50 gold is taken at confirmation, before the upgrade has ended.
            Program.RunUntil(() => User().gold == gold - 50);
            // The footman reaches level 1 when the upgrade's 5 s end.
            Program.RunUntil(() => User().army.soldierLevel.Any(l => l.type == 21000001 && l.level == 1), 15);
        }

        [Fact]
        public void AnArmoryResearchesATech()
        {
            NewPlayer();
            // The armory is listed under the barrack tab, not the default tab.
            PBViewBuilding armory = Build(10000004, "TabBarrack");
            Select((float)armory.centerX, (float)armory.centerY);
            Press(Menu + "ButtonFeature");
            Program.RunUntil(() => GameObject.Find("ScienceUpgrade/Sciences/Grid/ScienceUpgradeItem(Clone)") != null);
            Press("ScienceUpgrade/Sciences/Grid/ScienceUpgradeItem(Clone)");
            Wait(1);
            Press("ScienceUpgrade/Research");
            // Any level entry for tech 12000001 counts as the research having ended.
            Program.RunUntil(() => User().tech.techLevel.Any(t => t.type == 12000001), 15);
        }

        /// <summary>
        /// A building of that type from that tab of the building list (the third by default), placed
        /// where the list puts it, once its construction has ended.
        /// </summary>
        internal static PBViewBuilding Build(int type, string tab = "TabOrnament")
        {
            Press("MainUI/Camera/Panel/BottomRight/ButtonCreate");
            Program.RunUntil(() => GameObject.Find("BuildingList/" + tab) != null);
            Press("BuildingList/" + tab);
            // Inactive rows are skipped, and the row is matched by the building's localized name,
            // so the name text must be the same as the list shows.
            GameObject.Find("BuildingList/Scroll/Grid").transform.Cast<Transform>()
                .First(t => t.gameObject.activeSelf && t.Find("Name").GetComponent<UILabel>().text == App.Instance.TextMgr.GetMutiText("building_name_" + type)).gameObject.SendMessage("OnClick");
            Program.RunUntil(() => GameObject.Find(CreateMenu + "ButtonCreateOk") != null);
            // A pause before OK is needed while the placement is showing.
            Wait(2);
            Press(CreateMenu + "ButtonCreateOk");
            // Status 0 marks a finished building, and the limit allows for the construction time.
            Program.RunUntil(() => Buildings().Any(b => b.type == type && b.status == 0), 30);
            // The cancel button is pressed only if it is still shown after placement.
            if (GameObject.Find(CreateMenu + "ButtonCreateCancel") != null)
            {
                // Another one may be placed: the player stops there.
                Press(CreateMenu + "ButtonCreateCancel");
            }
            Wait(1);
            // Single throws if the account already has a building of this type, so Build can be
            // used once per type on each account.
            return Buildings().Single(b => b.type == type);
        }

        [Fact]
        public void TheArenasFormationIsSavedLoadedAndSentAsTheDefenceLayout()
        {
            NewPlayer();
            // The hero returned here is the one whose id is looked for in the defence layout at
            // the end.
            PBViewHero hero = HeroIntoTheLine();
            PBViewBuilding barracks = Build(10000008);
            Select((float)barracks.centerX, (float)barracks.centerY);
            Press(Menu + "ButtonFeature2");
            Program.RunUntil(() => GameObject.Find("SoldierRecruitment/Soldiers/Grid/SoldierItem(Clone)") != null);
            for (int i = 0; i < 3; i++)
            {
                Press("SoldierRecruitment/Soldiers/Grid/SoldierItem(Clone)");
            }
            Press("SoldierRecruitment/Ok");
            // The three footmen train without a speed-up, so the wait has a longer limit.
            Program.RunUntil(() => User().army.soldiers.Any(c => c.type == 21000001 && c.count == 3), 20);

            PBViewBuilding ground = Build(10000016);

            // Its arena opens the battle screen in the formation mode.
            Select((float)ground.centerX, (float)ground.centerY);
            Press(Menu + "ButtonFeature");
            Program.RunUntil(() => GameObject.Find("ArenaUI/BuildingArmy") != null);
            Press("ArenaUI/BuildingArmy");
            Program.RunUntil(() => GameObject.Find(Board + "AutoFormation") != null, 20);
            Wait(1);
            Press(Board + "AutoFormation");
            // After the automatic formation the first warrior slot shows 0 left, because all of
            // them stand on the field.
            Assert.Equal("0", Label("BattleMainUI/Camera/MainPlane/SoldierPanel/Warrior1/Num").text);

            // Saved under a name, cleared, and loaded again.
            Press(Board + "SaveFormation");
            Program.RunUntil(() => GameObject.Find("FormationUI/Scroll/Grid/FormationItem(Clone)") != null);
            Press("FormationUI/Scroll/Grid/FormationItem(Clone)");
            Program.RunUntil(() => GameObject.Find("FormationSetNameUI/OK") != null);
            // The name is set on the input's label text directly rather than typed in.
            GameObject.Find("FormationSetNameUI/Name").GetComponent<UIInput>().label.text = "Front";
            Press("FormationSetNameUI/OK");
            Wait(1);
            Press(Board + "ClearFormation");
            // Clearing puts the slot back to 1, and loading the saved formation empties it again.
            Assert.Equal("1", Label("BattleMainUI/Camera/MainPlane/SoldierPanel/Warrior1/Num").text);
            Press(Board + "LoadFormation");
            Program.RunUntil(() => GameObject.Find("FormationUI/Scroll/Grid/FormationItem(Clone)/Name") != null);
            Assert.Equal("Front", Label("FormationUI/Scroll/Grid/FormationItem(Clone)/Name").text);
            Press("FormationUI/Scroll/Grid/FormationItem(Clone)");
            Wait(1);
            Assert.Equal("0", Label("BattleMainUI/Camera/MainPlane/SoldierPanel/Warrior1/Num").text);
            Assert.Equal("0", Label("BattleMainUI/Camera/MainPlane/SoldierPanel/Warrior2/Num").text);
            // The footmen (type, column, row) stand on three cells.
            var layout = (App.Instance.DataSysMgr.GetDataSys(DataSysID.Formation) as DataSysFormantion).GenerateFormantionByActorList().warriorLayoutData;
            Assert.Equal(new[] { 21000001, 21000001, 21000001 }, new[] { layout[0], layout[3], layout[6] });
            // Distinct compares the tuples by value, so a count of 3 means no two footmen share a
            // cell.
            Assert.Equal(3, new[] { (layout[1], layout[2]), (layout[4], layout[5]), (layout[7], layout[8]) }.Distinct().Count());

            // Confirmed, the stand-in keeps the layout and answers it.
            Press("BattleMainUI/Camera/MainPlane/Confirm");
            Program.RunUntil(() => User().layoutHeros.Any(l => l.id == hero.id));
        }
    }
}
