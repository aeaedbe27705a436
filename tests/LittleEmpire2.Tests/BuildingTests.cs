/*
 * Drives the game the way a player does, against a running server, and checks both the screens and
 * the data systems they update. Each test starts from NewPlayer, which makes a fresh named
 * account, then works through Press, Tap, Drag and Select; these send OnClick messages or move the
 * shared Pointer, then advance the game by whole frames through Program.Frame. Results are read
 * back from App.Instance's data systems (Buildings, User, Mine) and from UILabel texts found by
 * scene path. Program.RunUntil waits for the server's answers, and the fixed Wait calls give
 * screens time to settle before the next input. All three test classes share the xUnit collection
 * "Program", so their tests run one at a time over the one App.Instance.
 */
using System.Linq;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace LittleEmpire2.Tests
{
    /// <summary>
    /// The city's buildings, worked as a player does: the finger on the ground, the screens'
    /// buttons, against the stand-in (a new account: castle at (-10, 10), gold mine at (-4, 4),
    /// residence at (-16, 14), temple at (-20, 4); 1000 gold, 100 mojo).
    /// </summary>
    [Collection("Program")]
    public class BuildingTests
    {
        /// <summary>
        /// Scene path prefix of the select menu; Press and Label append a child name such as
        /// ButtonUpgrade or NameLabel.
        /// </summary>
        internal const string Menu = "BuildingMenuSelect/Camera/Anchor/Panel/MenuPos/";
        /// <summary>
        /// Prefix for the create menu, which exists only as a clone once a building has been picked
        /// from the list; ButtonCreateOk is found under it.
        /// </summary>
        internal const string CreateMenu = "BuildingMenuCreate(Clone)/Camera/Anchor/Panel/MenuPos/";

        /// <summary>
        /// Picks the residence from the list and drops it on the castle, where OK changes nothing.
        /// It is then dropped back on the place the game first gave it, where OK builds it for 40
        /// of the 1000 gold, leaving 960.
        /// </summary>
        [Fact]
        public void ABuildingIsCreatedOnAFreePlaceForItsCostAndATakenPlaceIsRefused()
        {
            NewPlayer();
            Press("MainUI/Camera/Panel/BottomRight/ButtonCreate");
            // The tab appears only after the list screen has loaded, so it is waited for before
            // the press.
            Program.RunUntil(() => GameObject.Find("BuildingList/TabBarrack") != null);
            Press("BuildingList/TabBarrack");
            Frames(2);
            // The second item of the second tab: the residence, 40 gold.
            GameObject residence = GameObject.Find("BuildingList/Scroll/Grid").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).ElementAt(1).gameObject;
            // The item's name is checked against the text table first, so a change in item order
            // fails here instead of building something else.
            Assert.Equal(App.Instance.TextMgr.GetMutiText("building_name_10000003"), residence.transform.Find("Name").GetComponent<UILabel>().text);
            residence.SendMessage("OnClick");
            // The create menu shows once the preview building is placed; the two seconds after let
            // it settle before its position is read.
            Program.RunUntil(() => GameObject.Find(CreateMenu + "ButtonCreateOk") != null);
            Wait(2);
            // OpMgr is held as object and its createdBuilding field is read by reflection.
            // GetField with only a name finds a public instance field. The position of that
            // building's model is kept as the free place to build on.
            object operation = App.Instance.LogicSceneMgr.OpMgr;
            Vector3 free = ((LittleEmpire2.GameLogic.LogicObjs.LogicObj)operation.GetType().GetField("createdBuilding").GetValue(operation)).DisplayObject.transform.position;

            // Dropped on the castle, OK sends nothing.
            Drag(free, new Vector3(-10, 0, 10));
            Press(CreateMenu + "ButtonCreateOk");
            Wait(1);
            // Still the four starting buildings, so OK on the castle's place created nothing.
            Assert.Equal(4, Buildings().Count);

            // The preview is dragged back from the castle to the place the game first gave it.
            Drag(new Vector3(-10, 0, 10), free);
            Press(CreateMenu + "ButtonCreateOk");
            // Waits for the server's answer, which adds a fifth building to the list.
            Program.RunUntil(() => Buildings().Count == 5);
            // The new building is picked out by a key above 4; Single fails unless exactly one
            // building has such a key.
            PBViewBuilding created = Buildings().Single(b => b.key > 4);
            Assert.Equal(10000003, created.type);
            // The server's center of the building must equal the ground x and z where its model
            // was dropped, compared as doubles.
            Assert.Equal(((double)free.x, (double)free.z), ((double)created.centerX, (double)created.centerY));
            // 1000 starting gold minus the residence's 40 gives 960, and the resource bar must
            // show the same number.
            Assert.Equal(960, User().gold);
            Assert.Equal("960", Label("MainUI/Camera/Panel/ResBar/Gold").text);
            // Built on its timer, it adds its population (10 at the start, 10 a residence).
            Program.RunUntil(() => (App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser).GetMaxPopulation() == 30, 20);
        }

        /// <summary>
        /// The castle's feature opens the castle screen with its one hero at level 1. The
        /// residence's feature opens a separate info screen, and its menu name carries a level
        /// suffix.
        /// </summary>
        [Fact]
        public void ATappedBuildingShowsItsMenuAndItsFunctionOpensItsScreen()
        {
            NewPlayer();
            Select(-10, 10);
            Assert.Equal(App.Instance.TextMgr.GetMutiText("building_name_10000001"), Label(Menu + "NameLabel").text);
            // The info panel's label is compared with a literal string, while the menu's label
            // above comes from the text table.
            Assert.Equal("城堡", Label("BuildingInfoUI(Clone)/NameLabel").text);
            Press(Menu + "ButtonFeature");
            // The hero item is a clone made after the screen opens, so its presence marks that the
            // list has been filled.
            Program.RunUntil(() => GameObject.Find("CastleUI/Heroes/Grid/HeroItem(Clone)") != null);
            Assert.Equal("Lv1", Label("CastleUI/Heroes/Grid/HeroItem(Clone)/Level").text);
            Press("CastleUI/Close");

            Select(-16, 14);
            // Unlike the castle's, the residence's menu label has three spaces and its level after
            // the name.
            Assert.Equal(App.Instance.TextMgr.GetMutiText("building_name_10000003") + "   Lv1", Label(Menu + "NameLabel").text);
            Press(Menu + "ButtonFeature");
            Program.RunUntil(() => GameObject.Find("DecoBuildingInfoUI/Level") != null);
            Assert.Equal("Lv1", Label("DecoBuildingInfoUI/Level").text);
        }

        /// <summary>
        /// The mine's upgrade costs 100 of 1000 gold. With mojo at 0 the speed-up is refused by a
        /// toast and no dialog. With mojo at 100 a dialog asks for 1 mojo, and confirming ends the
        /// upgrade at level 1, leaving 99.
        /// </summary>
        [Fact]
        public void AnUpgradeTakesItsCostAndSpeedingItUpTakesMojoOrIsRefusedWithoutIt()
        {
            NewPlayer();
            Select(-4, 4);
            Press(Menu + "ButtonUpgrade");
            Program.RunUntil(() => GameObject.Find("BuildingUpgradeInfoUI/Upgrade") != null);
            Assert.Equal("100", Label("BuildingUpgradeInfoUI/CostGold").text);
            Press("BuildingUpgradeInfoUI/Upgrade");
            // Status 4 on the mine is waited for before the gold is checked, so the server's
            // answer has arrived.
            Program.RunUntil(() => Mine().status == 4);
            Assert.Equal(900, User().gold);
            Wait(1);

            // Without the mojo the client refuses with its message.
            User().mojo = 0;
            // A tap at (5, -5), none of the listed building places, comes before each new Select
            // of the mine.
            Tap(5, -5);
            Select(-4, 4);
            Press(Menu + "ButtonSpeedup");
            // The toast's text is part of the wait, so a toast with other text keeps it waiting.
            Program.RunUntil(() => GameObject.Find("ToastUI(Clone)") != null && Label("ToastUI(Clone)/Camera/Message").text == App.Instance.TextMgr.GetMutiText("text_431"));
            // The refusal comes without any confirmation dialog opening.
            Assert.False(App.Instance.GUIFrameMgr.IsActive(GUIFrameID.CommonDialog));

            // With 100 mojo on the local record, the speed-up goes on to its confirmation dialog.
            User().mojo = 100;
            Tap(5, -5);
            Select(-4, 4);
            Press(Menu + "ButtonSpeedup");
            Program.RunUntil(() => App.Instance.GUIFrameMgr.IsActive(GUIFrameID.CommonDialog) && GameObject.Find("CommonDialogUI") != null);
            // text_613 has a {0} placeholder for the mojo price; 1 is expected, the same 1 the
            // balance loses from 100 to 99.
            Assert.Equal(App.Instance.TextMgr.GetMutiText("text_613").Replace("{0}", "1"), Label("CommonDialogUI/Message").text);
            // The two buttons' labels are read in the order Ok, Cancel and compared pairwise with
            // the expected literals.
            Assert.Equal(new[] { "确定", "取消" }, new[] { "Ok", "Cancel" }.Select(b => Label("CommonDialogUI/" + b + "/Label").text));
            Press("CommonDialogUI/Ok");
            // Level 1 with status 0 marks the upgrade ended by the speed-up.
            Program.RunUntil(() => Mine().level == 1 && Mine().status == 0);
            Assert.Equal(99, User().mojo);

            // A barracks' screen shows its soldier places, and none of the mine's output.
            PBViewBuilding barracks = ArmyTests.Build(10000008);
            // The barracks is selected at the center the server gave it, cast to float for the
            // ground point.
            Select((float)barracks.centerX, (float)barracks.centerY);
            Press(Menu + "ButtonUpgrade");
            Program.RunUntil(() => GameObject.Find("BuildingUpgradeInfoUI/BarracksGroup/SoldierSpace2") != null);
            Assert.Equal("12", Label("BuildingUpgradeInfoUI/BarracksGroup/SoldierSpace2").text);
            // Both labels exist on the same screen; the gold value stays empty for a barracks.
            Assert.Equal("", Label("BuildingUpgradeInfoUI/GoldCurValue").text);
            Press("BuildingUpgradeInfoUI/Upgrade");
            // The barracks is looked up by its key on each check, so the wait sees the latest
            // list.
            Program.RunUntil(() => Buildings().Single(b => b.key == barracks.key).status == 4);
        }

        /// <summary>
        /// Selling the residence needs a confirmation and pays 20 gold, so 1000 becomes 1020. The
        /// mine then offers a harvest, and its upgrade ends on its own timer.
        /// </summary>
        [Fact]
        public void ASoldBuildingGoesForTheGoldOfItsLevelAndAMineIsHarvested()
        {
            NewPlayer();
            Select(-16, 14);
            Press(Menu + "ButtonSellBuilding");
            Program.RunUntil(() => GameObject.Find("CommonDialogUI/Ok") != null);
            Press("CommonDialogUI/Ok");
            // Three buildings remain once the server has removed the residence.
            Program.RunUntil(() => Buildings().Count == 3);
            Assert.DoesNotContain(Buildings(), b => b.type == 10000003);
            Assert.Equal(1020, User().gold);

            // The mine's harvest button comes up once it has gathered; a press brings its gold.
            Program.RunUntil(() => GameObject.Find("GlobalPanel/m10000002_0.prefab(Clone)/HarvestMenu(Clone)") != null);
            Press("GlobalPanel/m10000002_0.prefab(Clone)/HarvestMenu(Clone)");
            // Only a rise above 1020 is required, since the harvested amount depends on the time
            // passed; the resource bar must then match the user's gold exactly.
            Program.RunUntil(() => User().gold > 1020);
            Assert.Equal(User().gold.ToString(), Label("MainUI/Camera/Panel/ResBar/Gold").text);

            // An upgrade ended on its timer shows the new level's model.
            Select(-4, 4);
            Press(Menu + "ButtonUpgrade");
            Program.RunUntil(() => GameObject.Find("BuildingUpgradeInfoUI/Upgrade") != null);
            Press("BuildingUpgradeInfoUI/Upgrade");
            // The mine's model changes from the _0 clone to the _1 clone; a limit of 30 is given
            // for the timer to run out.
            Program.RunUntil(() => GameObject.Find("GlobalPanel/m10000002_1.prefab(Clone)") != null, 30);
        }

        /// <summary>
        /// The temple is moved 6 units along x. The move is sent when the building list opens, and
        /// after a fresh login the server's temple center is -26.
        /// </summary>
        [Fact]
        public void AMovedBuildingKeepsItsNewPlaceOnTheServer()
        {
            NewPlayer();
            Select(-20, 4);
            // The drag starts only once Select has the temple selected.
            Drag(new Vector3(-20, 0, 4), new Vector3(-26, 0, 4));
            // A tap at (5, -5) leaves the temple before the list is opened.
            Tap(5, -5);
            // The moves are sent when the building list opens.
            Press("MainUI/Camera/Panel/BottomRight/ButtonCreate");
            // NetWait going inactive marks that the requests sent on opening the list have been
            // answered.
            Program.RunUntil(() => GameObject.Find("BuildingList") != null && !App.Instance.GUIFrameMgr.IsActive(GUIFrameID.NetWait));
            Press("BuildingList/Close");

            // Going back to login and logging in by local data reloads the city, so the position
            // checked comes from the server's answer.
            Program.ToLogin();
            Program.Sender("SendLoginRequestByLocalData");
            Program.RunUntil(() => App.Instance.GameStateMgr.CurrentState is LittleEmpire2.GameLogic.GameState.BuildingState && Buildings().Count == 4);
            PBViewBuilding temple = Buildings().Single(b => b.type == 10000014);
            // Only x is checked, since the drag changed x alone.
            Assert.Equal(-26.0, (double)temple.centerX);
        }

        /// <summary>
        /// Puts the first hero into the line, fights the expansion battle with auto formation and
        /// checks that enlargeProgress goes from 1 to 2.
        /// </summary>
        [Fact]
        public void AWonExpansionBattleMovesTheTerritoryToItsNextStage()
        {
            NewPlayer();
            HeroIntoTheLine();
            // A new account starts at expansion stage 1.
            Assert.Equal(1, User().enlargeProgress);

            // The map's monster offers the expansion screen; its battle is set up by the stand-in.
            Press("TopMenuUI(Clone)/Camera/Anchor/Panel/MenuPos/Button");
            // The expansion screen's Battle button shows after the top menu's button is pressed.
            Program.RunUntil(() => GameObject.Find("ExpandTerrainUI/Battle") != null);
            Press("ExpandTerrainUI/Battle");
            Program.RunUntil(() => GameObject.Find("BattleMainUI/Camera/MainPlane/SmallControlBoard/AutoFormation") != null, 20);
            Wait(1);
            // On the enemy's side, the monster tapped shows its tip (the values of its config).
            Press("BattleMainUI/Camera/ViewOther");
            // The two seconds after ViewOther let the view change before the monster's model
            // position is read and tapped at its ground x and z.
            Wait(2);
            Vector3 monster = GameObject.Find("monster_22000001_model_a.prefab(Clone)").transform.position;
            Tap(monster.x, monster.z);
            Program.RunUntil(() => GameObject.Find("EmenyWarriorTipsUI/Close") != null);
            Assert.Equal(App.Instance.TextMgr.GetMutiText("monster_name_22000001"), Label("EmenyWarriorTipsUI/Name").text);
            // Hp 60 is the value the tip takes from the monster's config.
            Assert.Equal("60", Label("EmenyWarriorTipsUI/Hp").text);
            Press("EmenyWarriorTipsUI/Close");
            // Auto formation places the line, and Confirm starts the fight.
            Press("BattleMainUI/Camera/MainPlane/SmallControlBoard/AutoFormation");
            Press("BattleMainUI/Camera/MainPlane/Confirm");

            // The battle plays out; the result comes from the stand-in's replay of it.
            Program.RunUntil(() => GameObject.Find("BattleResultUI/Quit") != null, 60);
            // The Win object on the result screen means the battle was won.
            Assert.NotNull(GameObject.Find("BattleResultUI/Win"));
            Press("BattleResultUI/Quit");
            Program.RunUntil(() => App.Instance.GameStateMgr.CurrentState is LittleEmpire2.GameLogic.GameState.BuildingState && User().enlargeProgress == 2, 20);
        }

        /// <summary>
        /// Makes a new account and brings it into its city. It waits for the name dialog, types a
        /// name, confirms and waits until the resource bar shows the name.
        /// </summary>
        internal static void NewPlayer()
        {
            Program.ToCity();
            Program.RunUntil(() => App.Instance.GUIFrameMgr.IsActive(GUIFrameID.CreateName) && GameObject.Find("CreateNameDialogUI/OK") != null);
            Wait(0.5);
            // The name is p plus the first 8 hex digits of a new GUID, so repeated runs don't ask
            // for a name the server already holds, which it refuses.
            Label("CreateNameDialogUI/Name/Label").text = "p" + System.Guid.NewGuid().ToString("N").Substring(0, 8);
            Press("CreateNameDialogUI/OK");
            Program.RunUntil(() => Label("MainUI/Camera/Panel/ResBar/Name").text != "");
            Wait(2);
        }

        /// <summary>
        /// The local account store; the email of its last login account is the key LoginAs takes.
        /// </summary>
        internal static DataSysLocalAccount Accounts
        {
            get { return App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount) as DataSysLocalAccount; }
        }

        /// <summary>
        /// Back at login, the account of that key logs in again and enters its city.
        /// </summary>
        internal static void LoginAs(string key)
        {
            Program.ToLogin();
            // Asks for the server list with the account's key and a null second argument. The wait
            // then checks that this account became the last one logged in and that the quick login
            // is open.
            Program.Sender("SendGetServerListRequest", key, null);
            Program.RunUntil(() => Accounts.GetLastLoginUserAccount() != null && Accounts.GetLastLoginUserAccount().email == key && App.Instance.GUIFrameMgr.IsActive(GUIFrameID.QuickLogin));
            Program.Sender("SendLoginRequestByLocalData");
            // The city counts as loaded once the state is BuildingState, the user's name is filled
            // and every building's ResReady is true.
            Program.RunUntil(() => App.Instance.GameStateMgr.CurrentState is LittleEmpire2.GameLogic.GameState.BuildingState && User().userInfo.name != ""
                && App.Instance.LogicSceneMgr.GetLogicObjsByType(LittleEmpire2.GameLogic.LogicObjs.LogicObjTypeID.BuildingType).TrueForAll(b => b.ResReady));
            Wait(1);
        }

        /// <summary>
        /// The first hero goes into the battle line, as the hero screen sends it; gives the hero.
        /// </summary>
        internal static PBViewHero HeroIntoTheLine()
        {
            DataSysWarrior warriors = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
            // Single requires exactly one hero, as a new account has.
            PBViewHero hero = warriors.GetHeroDic().Values.Single();
            // Sends the hero's id with 0, the same request the hero screen sends.
            LittleEmpire2.GameLogic.HttpMsgSender.Http_HeroManagemnet_Sender.SendHeroCanFightRequest(hero.id, 0);
            // Re-reads the entry by id until its heroState becomes 1.
            Program.RunUntil(() => warriors.GetHeroDic()[hero.id].heroState == 1);
            return hero;
        }

        /// <summary>
        /// Returns the data system's list itself, so each call sees the list as it stands after the
        /// latest answer.
        /// </summary>
        internal static System.Collections.Generic.List<PBViewBuilding> Buildings()
        {
            return (App.Instance.DataSysMgr.GetDataSys(DataSysID.Buildings) as DataSysBuildings).buildingList;
        }

        /// <summary>
        /// The mine is the building with key 2; Single fails if it is gone or duplicated.
        /// </summary>
        private static PBViewBuilding Mine()
        {
            return Buildings().Single(b => b.key == 2);
        }

        internal static PBViewUser User()
        {
            return (App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser).user;
        }

        /// <summary>
        /// Throws when nothing is found at the path, so a screen that isn't up fails the test at
        /// once.
        /// </summary>
        internal static UILabel Label(string path)
        {
            return GameObject.Find(path).GetComponent<UILabel>();
        }

        internal static void Press(string path)
        {
            // DontRequireReceiver lets a press on an object with no OnClick handler pass without
            // error; the two frames after let the handler's effects show before the next step.
            GameObject.Find(path).SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            Frames(2);
        }

        // The frames of that many seconds of game time (in a fight they take less of the wall clock).
        internal static void Wait(double seconds)
        {
            // At 30 frames a second, Wait(0.5) runs 15 frames and Wait(2) runs 60; the cast
            // truncates, so Wait(0.01) runs none.
            Frames((int)(seconds * 30));
        }

        internal static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Program.Frame();
            }
        }

        /// <summary>
        /// The finger down on a ground point and lifted on the next frame.
        /// </summary>
        internal static void Tap(float x, float z)
        {
            // The ground point at height 0 is turned into screen coordinates by the main camera.
            Vector2 at = Screen(new Vector3(x, 0, z));
            // Held down for exactly one frame, then released at the same point; the half second
            // after lets the game react.
            Pointer.Set(at, true);
            Frames(1);
            Pointer.Set(at, false);
            Wait(0.5);
        }

        /// <summary>
        /// Taps the building at a ground point until its menu is up (a wandering worker may stand in
        /// the way, as it may for a player).
        /// </summary>
        internal static void Select(float x, float z)
        {
            // At most 10 taps. The loop stops once the select menu is active and a building at
            // exactly (x, 0, z) is in its selected state.
            for (int i = 0; i < 10 && !(App.Instance.GUIFrameMgr.IsActive(GUIFrameID.BuildingMenuSelect) && SelectedAt(x, z)); i++)
            {
                Tap(x, z);
            }
            // After the loop only the selection is asserted, not the menu.
            Assert.True(SelectedAt(x, z));
        }

        internal static bool SelectedAt(float x, float z)
        {
            // Matches a building by its model's position against the ground point, so x and z must
            // be the building's exact placement.
            return App.Instance.LogicSceneMgr.GetLogicObjsByType(LittleEmpire2.GameLogic.LogicObjs.LogicObjTypeID.BuildingType)
                .Any(b => b.StateMgr.CurState is LittleEmpire2.GameLogic.LogicObjs.Building.SampleBuildingSelectedState && b.DisplayObject.transform.position == new Vector3(x, 0, z));
        }

        internal static void Drag(Vector3 from, Vector3 to)
        {
            Vector2 a = Screen(from);
            Vector2 b = Screen(to);
            // Eleven pointer positions, from a at i = 0 to b at i = 10 in steps of a tenth, each
            // held down for one frame, give the game a continuous drag before the release at b.
            for (int i = 0; i <= 10; i++)
            {
                Pointer.Set(Vector2.Lerp(a, b, i / 10f), true);
                Frames(1);
            }
            Pointer.Set(b, false);
            Wait(0.5);
        }

        internal static Vector2 Screen(Vector3 ground)
        {
            // Uses the object named Main Camera; the depth from WorldToScreenPoint is dropped in
            // the conversion to Vector2.
            return GameObject.Find("Main Camera").GetComponent<UnityEngine.Camera>().WorldToScreenPoint(ground);
        }
    }
}
