/*
 * Drives the action menu shown over a selected building. HideAll runs first in each Show*Select
 * method; that method then lays out and labels the buttons that fit the building's type code and
 * state. The handlers registered here turn button clicks into confirmation dialogs, server
 * requests or other GUI frames. All of it reads the shared buildingObj, which outside code must
 * set first, and takes the type and level from the building's data component. Each click handler
 * checks and sets msgLock and calls SetUnSelected; sell and speed-up then go through the shared
 * confirm dialog, whose callback sends the HTTP request.
 */
using System;

using UnityEngine;

using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;

using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.GameLogic.Camera;

using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;


namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Buttons are found by fixed child paths under Camera/Anchor/Panel/MenuPos of RootObject.
    /// HideAll, Active and the Show* helpers use the found Transform without a null check, so
    /// renaming or moving those children in the prefab makes those methods throw.
    /// </summary>
    class BuildingMenuSelectFrame : GUIFrame
    {
        /// <summary>
        /// Assigned by the constructor, so it holds the most recently constructed frame of this
        /// class.
        /// </summary>
        public static BuildingMenuSelectFrame instance = null;

        /// <summary>
        /// The building the menu acts on. Every Show*Select method and every click handler
        /// dereferences it without a null check, so it must be assigned before they run. Active
        /// alone tolerates null, and then leaves the name label unchanged.
        /// </summary>
        public LittleEmpire2.GameLogic.LogicObjs.LogicObj buildingObj;

        //防止重复点击
        private bool msgLock = false;

		public BuildingMenuSelectFrame(int id)
			: base(id)
		{
            // Registered before any flags are set, so the static reference exists from
            // construction onward.
            instance = this;

            // Both flags are fixed for the frame's lifetime; nothing else in this class changes
            // them.
            this.isModal = false;
            this.showDarkBackground = false;
		}

        /// <summary>
        /// Messages are keyed by the hash of their names, so each string here must match the name
        /// the button sends exactly. The eight pairs must stay in step with UnRegisterHandlers.
        /// </summary>
        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);

            // One handler per menu button: sell, move, upgrade and speed-up, then one handler for
            // each of the four feature slots.
            msgMgr.RegisterHandler(SysUtil.StringToHash("SellBuildingMsg"), HandleSellBuildingMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("TransformBuildingMsg"), HandleTransformBuildingMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("UpgradeBuildingMsg"), HandleUpgradeBuildingMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("SpeedupMsg"), HandleSpeedupMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("BuildingFeatureMsg"), HandleBuildingFeatureMsg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("BuildingFeature2Msg"), HandleBuildingFeature2Msg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("BuildingFeature3Msg"), HandleBuildingFeature3Msg);
            msgMgr.RegisterHandler(SysUtil.StringToHash("BuildingFeature4Msg"), HandleBuildingFeature4Msg);   
        }

        /// <summary>
        /// Method-group delegates built from the same instance method compare equal, so each
        /// UnRegisterHandler call matches the delegate that RegisterHandlers added. A pair left out
        /// here would stay bound after the frame unregisters.
        /// </summary>
        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);

            msgMgr.UnRegisterHandler(SysUtil.StringToHash("SellBuildingMsg"), HandleSellBuildingMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("TransformBuildingMsg"), HandleTransformBuildingMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("UpgradeBuildingMsg"), HandleUpgradeBuildingMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("SpeedupMsg"), HandleSpeedupMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("BuildingFeatureMsg"), HandleBuildingFeatureMsg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("BuildingFeature2Msg"), HandleBuildingFeature2Msg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("BuildingFeature3Msg"), HandleBuildingFeature3Msg);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("BuildingFeature4Msg"), HandleBuildingFeature4Msg);
        }

        public override void Active()
        {
            // msgLock is cleared only here, and every click handler sets it before acting. So
            // between two calls to Active at most one click gets past the lock; later clicks
            // return at once.
            msgLock = false;
            base.Active();

            //名子逻辑要放这里
            if (buildingObj != null)
            {
                // The name label lives beside the buttons under MenuPos and is rewritten on every
                // activation, so it follows whichever building is currently assigned.
                Transform destObj = RootObject.transform.FindChild("Camera/Anchor/Panel/MenuPos/NameLabel");
                UILabel label = destObj.gameObject.GetComponent<UILabel>();
                // The component's viewData supplies the type code, which keys the config lookup,
                // and the level.
                SampleBuildingDataComp data = (buildingObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp);

                        
                // The display name comes from the building config's nameId, localised through
                // TextMgr.
                PBBuildingConf clickBuildingConf = App.Instance.configMgr.GetBuildingConf(data.viewData.type);

                // Only these seven type codes show a level suffix. The stored level is shown plus
                // one, so a building stored at level 2 reads as its name, three spaces, Lv and 3.
                if (data.viewData.type == 10000002 || data.viewData.type == 10000003 || data.viewData.type == 10000004 || data.viewData.type == 10000011 || data.viewData.type == 10000013 || data.viewData.type == 10000008 || data.viewData.type == 10000010)
                {
                    label.text = App.Instance.TextMgr.GetMutiText(clickBuildingConf.nameId) + "   Lv" + (data.viewData.level + 1).ToString();
                }
                else
                {
                    // Every other type shows its localised name alone.
                    label.text = App.Instance.TextMgr.GetMutiText(clickBuildingConf.nameId);
                }

            }
                      
        }


        /// <summary>
        /// Sets the sprite of the first feature button's icon. The four icon setters and four
        /// caption setters differ only in the child path they touch. Each does nothing when that
        /// child is missing, and none changes whether the button is active, so callers show the
        /// button separately.
        /// </summary>
        void SetFeatureIcon(string name)
        {
            Transform destObj = RootObject.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonFeature/Icon");
            if (destObj != null)
            {
                destObj.gameObject.GetComponent<UISprite>().spriteName = name;
            }
        }

        /// <summary>
        /// Icon of the second feature button; what a click on it does is decided in
        /// HandleBuildingFeature2Msg.
        /// </summary>
        void SetFeature2Icon(string name)
        {
            Transform destObj = RootObject.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonFeature2/Icon");
            if (destObj != null)
            {
                destObj.gameObject.GetComponent<UISprite>().spriteName = name;
            }
        }

        /// <summary>
        /// Icon of the third feature button; its click goes to HandleBuildingFeature3Msg.
        /// </summary>
        void SetFeature3Icon(string name)
        {
            Transform destObj = RootObject.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonFeature3/Icon");
            if (destObj != null)
            {
                destObj.gameObject.GetComponent<UISprite>().spriteName = name;
            }
        }

        /// <summary>
        /// Icon of the fourth feature button; its click goes to HandleBuildingFeature4Msg.
        /// </summary>
        void SetFeature4Icon(string name)
        {
            Transform destObj = RootObject.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonFeature4/Icon");
            if (destObj != null)
            {
                destObj.gameObject.GetComponent<UISprite>().spriteName = name;
            }
        }

        /// <summary>
        /// Caption under the first feature button. Callers pass text already localised through
        /// TextMgr.GetMutiText.
        /// </summary>
        void SetFeatureText(string name)
        {
            Transform destObj = RootObject.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonFeature/Label");
            if (destObj != null)
            {
                destObj.gameObject.GetComponent<UILabel>().text = name;
            }
        }

        /// <summary>
        /// Caption under the second feature button.
        /// </summary>
        void SetFeature2Text(string name)
        {
            Transform destObj = RootObject.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonFeature2/Label");
            if (destObj != null)
            {
                destObj.gameObject.GetComponent<UILabel>().text = name;
            }
        }

        /// <summary>
        /// Caption under the third feature button.
        /// </summary>
        void SetFeature3Text(string name)
        {
            Transform destObj = RootObject.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonFeature3/Label");
            if (destObj != null)
            {
                destObj.gameObject.GetComponent<UILabel>().text = name;
            }
        }

        /// <summary>
        /// Caption under the fourth feature button.
        /// </summary>
        void SetFeature4Text(string name)
        {
            Transform destObj = RootObject.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonFeature4/Label");
            if (destObj != null)
            {
                destObj.gameObject.GetComponent<UILabel>().text = name;
            }
        }


        /// <summary>
        /// Every Show*Select calls this first, so buttons from a previous building or state never
        /// linger. It does nothing if RootObject has not been created yet.
        /// </summary>
        private void HideAll()
        {
            // Only deactivates the buttons. Icons, captions and x positions keep whatever the last
            // Show* or Set* call gave them, which matters for any branch that shows a button
            // without setting its look.
            if (RootObject != null)
            {
                Transform destObj = RootObject.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonSellBuilding");
                // Deactivating rather than destroying lets the Show* helpers reuse the same
                // objects for the next building.
                destObj.gameObject.SetActive(false);

                destObj = RootObject.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonSpeedup");
                destObj.gameObject.SetActive(false);

                destObj = RootObject.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonTransform");
                destObj.gameObject.SetActive(false);

                destObj = RootObject.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonUpgrade");
                destObj.gameObject.SetActive(false);

                destObj = RootObject.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonFeature");
                destObj.gameObject.SetActive(false);

                destObj = RootObject.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonFeature2");
                destObj.gameObject.SetActive(false);

                destObj = RootObject.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonFeature3");
                destObj.gameObject.SetActive(false);

                destObj = RootObject.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonFeature4");
                destObj.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Places the upgrade button on a row centred at x = 0, with 100 units between neighbours.
        /// position is 1-based, counting left to right, and totalButton is the number of buttons in
        /// the row.
        /// </summary>
        private void ShowUpgrade(int position, int totalButton)
        {
            Transform destObj = RootObject.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonUpgrade");
            // The current position is copied so that only x is replaced; y and z stay as the
            // prefab set them.
            Vector3 tempLocalPos = destObj.localPosition;
            if (totalButton % 2 == 0)
            {
                // Even counts: totalButton / 2 is integer division but exact here. For 4 buttons,
                // positions 1 to 4 land at -150, -50, 50 and 150; for 2 buttons, at -50 and 50.
                tempLocalPos.x = (position - (totalButton / 2)) * 100 - 50;
                destObj.localPosition = tempLocalPos;
            }
            else
            {
                // Odd counts use float division, so the offset is totalButton / 2 + 0.5. For 3
                // buttons that is 2, giving -100, 0 and 100; a single button gets 1 - 1 = 0 and
                // sits at the centre.
                tempLocalPos.x = (position - ((totalButton / 2f) + 0.5f)) * 100;
                destObj.localPosition = tempLocalPos;
            }
            destObj.gameObject.SetActive(true);
        }
        /// <summary>
        /// Same centred-row layout as ShowUpgrade, applied to the sell button.
        /// </summary>
        private void ShowSell(int position, int totalButton)
        {
            Transform destObj = RootObject.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonSellBuilding");
            Vector3 tempLocalPos = destObj.localPosition;
            if (totalButton % 2 == 0)
            {
                tempLocalPos.x = (position - (totalButton / 2)) * 100 - 50;
                destObj.localPosition = tempLocalPos;
            }
            else
            {
                tempLocalPos.x = (position - ((totalButton / 2f) + 0.5f)) * 100;
                destObj.localPosition = tempLocalPos;
            }
            destObj.gameObject.SetActive(true);
        }

        /// <summary>
        /// Same centred-row layout, applied to the move button that HandleTransformBuildingMsg
        /// serves.
        /// </summary>
        private void ShowTransform(int position, int totalButton)
        {
            Transform destObj = RootObject.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonTransform");
            Vector3 tempLocalPos = destObj.localPosition;
            if (totalButton % 2 == 0)
            {
                tempLocalPos.x = (position - (totalButton / 2)) * 100 - 50;
                destObj.localPosition = tempLocalPos;
            }
            else
            {
                tempLocalPos.x = (position - ((totalButton / 2f) + 0.5f)) * 100;
                destObj.localPosition = tempLocalPos;
            }
            destObj.gameObject.SetActive(true);
        }

        /// <summary>
        /// Same centred-row layout, applied to the speed-up button. Only ShowConstructSelect,
        /// ShowProduceSelect and ShowUpgradeSelect call it.
        /// </summary>
        private void ShowSpeedUp(int position, int totalButton)
        {

            Transform destObj = RootObject.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonSpeedup");
            Vector3 tempLocalPos = destObj.localPosition;
            if (totalButton % 2 == 0)
            {
                tempLocalPos.x = (position - (totalButton / 2)) * 100 - 50;
                destObj.localPosition = tempLocalPos;
            }
            else
            {
                tempLocalPos.x = (position - ((totalButton / 2f) + 0.5f)) * 100;
                destObj.localPosition = tempLocalPos;
            }
            destObj.gameObject.SetActive(true);
        }

        /// <summary>
        /// Same centred-row layout, applied to the first feature button.
        /// </summary>
        private void ShowBuildingFeature(int position, int totalButton)
        {
            Transform destObj = RootObject.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonFeature");
            Vector3 tempLocalPos = destObj.localPosition;
            if (totalButton % 2 == 0)
            {
                tempLocalPos.x = (position - (totalButton / 2)) * 100 - 50;
                destObj.localPosition = tempLocalPos;
            }
            else
            {
                tempLocalPos.x = (position - ((totalButton / 2f) + 0.5f)) * 100;
                destObj.localPosition = tempLocalPos;
            }
            destObj.gameObject.SetActive(true);
        }

        /// <summary>
        /// Same centred-row layout, applied to the second feature button.
        /// </summary>
        private void ShowBuildingFeature2(int position, int totalButton)
        {
            Transform destObj = RootObject.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonFeature2");
            Vector3 tempLocalPos = destObj.localPosition;
            if (totalButton % 2 == 0)
            {
                tempLocalPos.x = (position - (totalButton / 2)) * 100 - 50;
                destObj.localPosition = tempLocalPos;
            }
            else
            {
                tempLocalPos.x = (position - ((totalButton / 2f) + 0.5f)) * 100;
                destObj.localPosition = tempLocalPos;
            }
            destObj.gameObject.SetActive(true);
        }

        /// <summary>
        /// Same centred-row layout, applied to the third feature button.
        /// </summary>
        private void ShowBuildingFeature3(int position, int totalButton)
        {
            Transform destObj = RootObject.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonFeature3");
            Vector3 tempLocalPos = destObj.localPosition;
            if (totalButton % 2 == 0)
            {
                tempLocalPos.x = (position - (totalButton / 2)) * 100 - 50;
                destObj.localPosition = tempLocalPos;
            }
            else
            {
                tempLocalPos.x = (position - ((totalButton / 2f) + 0.5f)) * 100;
                destObj.localPosition = tempLocalPos;
            }
            destObj.gameObject.SetActive(true);
        }

        /// <summary>
        /// Same centred-row layout, applied to the fourth feature button.
        /// </summary>
        private void ShowBuildingFeature4(int position, int totalButton)
        {
            Transform destObj = RootObject.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonFeature4");
            Vector3 tempLocalPos = destObj.localPosition;
            if (totalButton % 2 == 0)
            {
                tempLocalPos.x = (position - (totalButton / 2)) * 100 - 50;
                destObj.localPosition = tempLocalPos;
            }
            else
            {
                tempLocalPos.x = (position - ((totalButton / 2f) + 0.5f)) * 100;
                destObj.localPosition = tempLocalPos;
            }
            destObj.gameObject.SetActive(true);
        }
        
        /// <summary>
        /// Builds the default menu by type code. For types that can be upgraded, reaching max level
        /// drops the upgrade button; the remaining buttons each move one slot left and the count
        /// drops by one, so the row stays centred. A type matching no branch and not accepted by
        /// IsDecoBuilding leaves every button hidden.
        /// </summary>
        public void ShowNormalSelect()
        {
            HideAll();

            SampleBuildingDataComp data = (buildingObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp);


            bool isMax = false;
            // The building counts as maxed when the config holds no upgrade entry for the next
            // level. For example, a building at level 5 with no level-6 entry shows no upgrade
            // button.
            PBBuildingUpgradeConf nextLevelConf = App.Instance.configMgr.GetBuildingUpgradeConf(data.viewData.type, data.viewData.level + 1);
            if (nextLevelConf == null)
            {
                isMax = true;
            }

            //主城
            if (data.viewData.type == 10000001)
            {
                // One feature button, centred at x = 0.
                ShowBuildingFeature(1, 1);
                SetFeatureIcon("icon_allsoldier");
                SetFeatureText(App.Instance.TextMgr.GetMutiText("text_564"));
            }
            //兵营
            else if (data.viewData.type == 10000002)
            {
                if (!isMax)
                {
                    // Upgrade, sell and info land at -100, 0 and 100.
                    ShowUpgrade(1, 3);
                    ShowSell(2, 3);
                    ShowBuildingFeature(3, 3);
                    SetFeatureIcon("icon_info");
                    SetFeatureText(App.Instance.TextMgr.GetMutiText("text_755"));
                }
                else
                {
                    // At max level: sell at -50 and info at 50.
                    ShowSell(1, 2);
                    ShowBuildingFeature(2, 2);
                    SetFeatureIcon("icon_info");
                    SetFeatureText(App.Instance.TextMgr.GetMutiText("text_755"));
                }
            }
            //马厩
            else if (data.viewData.type == 10000003)
            {
                if (!isMax)
                {
                    ShowUpgrade(1, 3);
                    ShowSell(2, 3);
                    ShowBuildingFeature(3, 3);
                    SetFeatureIcon("icon_info");
                    SetFeatureText(App.Instance.TextMgr.GetMutiText("text_755"));
                }
                else
                {
                    ShowSell(1, 2);
                    ShowBuildingFeature(2, 2);
                    SetFeatureIcon("icon_info");
                    SetFeatureText(App.Instance.TextMgr.GetMutiText("text_755"));
                }
            }
            //军械库
            else if (data.viewData.type == 10000004)
            {
                // Its feature opens the research screen.
                if (!isMax)
                {
                    ShowUpgrade(1, 3);
                    ShowSell(2, 3);
                    ShowBuildingFeature(3, 3);
                }
                else
                {
                    ShowSell(1, 2);
                    ShowBuildingFeature(2, 2);
                }
                // Set once after the if/else, because both branches show the same first feature
                // button.
                SetFeatureIcon("icon_technology1");
                SetFeatureText(App.Instance.TextMgr.GetMutiText("text_755"));
            }
            //装备
            else if (data.viewData.type == 10000005)
            {
                // Three feature buttons and no upgrade or sell button, at -100, 0 and 100.
                ShowBuildingFeature(1, 3);
                SetFeatureIcon("icon_equipup");
                SetFeatureText(App.Instance.TextMgr.GetMutiText("text_535"));

                ShowBuildingFeature2(2, 3);
                SetFeature2Icon("icon_equipinlay");
                SetFeature2Text(App.Instance.TextMgr.GetMutiText("text_536"));

                ShowBuildingFeature3(3, 3);
                SetFeature3Icon("icon_equipfragment");
                SetFeature3Text(App.Instance.TextMgr.GetMutiText("text_836"));
            }
            //采集资源
            else if (data.viewData.type == 10000006)
            {

                // One centred feature button; its click opens the Bistro frame.
                ShowBuildingFeature(1, 1);
                SetFeatureIcon("icon_item_26");
                SetFeatureText(App.Instance.TextMgr.GetMutiText("text_565"));
            }
            //攻城器械
            else if (data.viewData.type == 10000011)
            {
                if (!isMax)
                {
                    // Four buttons at -150, -50, 50 and 150, with the second feature button
                    // rightmost; at max level the three remaining buttons sit at -100, 0 and 100.
                    ShowUpgrade(1, 4);
                    ShowSell(2, 4);
                    ShowBuildingFeature(3, 4);
                    SetFeatureIcon("icon_info");
                    SetFeatureText(App.Instance.TextMgr.GetMutiText("text_755"));
                    ShowBuildingFeature2(4, 4);
                    SetFeature2Icon("icon_soldierup");
                    SetFeature2Text(App.Instance.TextMgr.GetMutiText("text_568"));
                }
                else
                {
                    ShowSell(1, 3);
                    ShowBuildingFeature(2, 3);
                    SetFeatureIcon("icon_info");
                    SetFeatureText(App.Instance.TextMgr.GetMutiText("text_755"));
                    ShowBuildingFeature2(3, 3);
                    SetFeature2Icon("icon_soldierup");
                    SetFeature2Text(App.Instance.TextMgr.GetMutiText("text_568"));
                }
            }
            //箭塔
            else if (data.viewData.type == 10000013)
            {
                if (!isMax)
                {
                    ShowUpgrade(1, 4);
                    ShowSell(2, 4);
                    ShowBuildingFeature(3, 4);
                    SetFeatureIcon("icon_info");
                    SetFeatureText(App.Instance.TextMgr.GetMutiText("text_755"));
                    ShowBuildingFeature2(4, 4);
                    SetFeature2Icon("icon_soldierup");
                    SetFeature2Text(App.Instance.TextMgr.GetMutiText("text_568"));
                }
                else
                {
                    ShowSell(1, 3);
                    ShowBuildingFeature(2, 3);
                    SetFeatureIcon("icon_info");
                    SetFeatureText(App.Instance.TextMgr.GetMutiText("text_755"));
                    ShowBuildingFeature2(3, 3);
                    SetFeature2Icon("icon_soldierup");
                    SetFeature2Text(App.Instance.TextMgr.GetMutiText("text_568"));
                }
            }
            //神殿
            else if (data.viewData.type == 10000014)
            {
                // The only branch in this method that uses all four feature slots, and so the only
                // one that shows the fourth button.
                ShowBuildingFeature(1, 4);
                SetFeatureIcon("icon_herosacrifice");
                SetFeatureText(App.Instance.TextMgr.GetMutiText("text_563"));
                ShowBuildingFeature2(2, 4);
                SetFeature2Icon("icon_mysteriousshop");
                SetFeature2Text(App.Instance.TextMgr.GetMutiText("text_400"));
                ShowBuildingFeature3(3, 4);
                SetFeature3Icon("icon_allhero");
                SetFeature3Text(App.Instance.TextMgr.GetMutiText("text_562"));
                ShowBuildingFeature4(4, 4);
                SetFeature4Icon("icon_soul");
                SetFeature4Text(App.Instance.TextMgr.GetMutiText("text_135"));
            }
            //符文祭台
            else if (data.viewData.type == 10000015)
            {
                ShowBuildingFeature(1, 1);
                SetFeatureIcon("icon_item_14");
                SetFeatureText(App.Instance.TextMgr.GetMutiText("text_153"));
            }
            else if (data.viewData.type == 10000016)
            {
                // Neither icon nor caption is set here, so this button shows whatever icon and
                // caption it last had.
                ShowBuildingFeature(1, 1);
            }
            //高级军营
            else if (data.viewData.type == 10000008)
            {
                if (!isMax)
                {
                    ShowUpgrade(1, 4);
                    ShowSell(2, 4);
                    ShowBuildingFeature(3, 4);
                    SetFeatureIcon("icon_info");
                    SetFeatureText(App.Instance.TextMgr.GetMutiText("text_755"));
                    ShowBuildingFeature2(4, 4);
                    SetFeature2Icon("icon_population");
                    SetFeature2Text(App.Instance.TextMgr.GetMutiText("text_566"));

                }
                else
                {
                    ShowSell(1, 3);
                    ShowBuildingFeature(2, 3);
                    SetFeatureIcon("icon_info");
                    SetFeatureText(App.Instance.TextMgr.GetMutiText("text_755"));
                    ShowBuildingFeature2(3, 3);
                    SetFeature2Icon("icon_population");
                    SetFeature2Text(App.Instance.TextMgr.GetMutiText("text_566"));
                }
            }
            //高级马厩
            else if (data.viewData.type == 10000010)
            {
                if (!isMax)
                {
                    ShowUpgrade(1, 4);
                    ShowSell(2, 4);
                    ShowBuildingFeature(3, 4);
                    SetFeatureIcon("icon_info");
                    SetFeatureText(App.Instance.TextMgr.GetMutiText("text_755"));                    
                    ShowBuildingFeature2(4, 4);
                    SetFeature2Icon("icon_population");
                    SetFeature2Text(App.Instance.TextMgr.GetMutiText("text_566"));
                }
                else
                {
                    ShowSell(1, 3);
                    ShowBuildingFeature(2, 3);
                    SetFeatureIcon("icon_info");
                    SetFeatureText(App.Instance.TextMgr.GetMutiText("text_755"));
                    ShowBuildingFeature2(3, 3);
                    SetFeature2Icon("icon_population");
                    SetFeature2Text(App.Instance.TextMgr.GetMutiText("text_566"));
                }
            }
            //遗迹
            else if (data.viewData.type == 10000017)
            {
                // Two feature buttons at -50 and 50.
                ShowBuildingFeature(1, 2);
                SetFeatureIcon("icon_loot");
                SetFeatureText(App.Instance.TextMgr.GetMutiText("text_618"));

                ShowBuildingFeature2(2, 2);
                SetFeature2Icon("icon_item_29");
                SetFeature2Text(App.Instance.TextMgr.GetMutiText("text_341"));
            }
            //Ashland
            else if (data.viewData.type == 10000018)
            {
                ShowBuildingFeature(1, 1);
                SetFeatureIcon("icon_item_22");
                SetFeatureText(App.Instance.TextMgr.GetMutiText("text_739"));
            }
            //Honor Arena
            else if (data.viewData.type == 10000019)
            {
                // Two feature buttons at -50 and 50; the second leads to the BattleList frame.
                ShowBuildingFeature(1, 2);
                SetFeatureIcon("icon_honorshop");
                SetFeatureText(App.Instance.TextMgr.GetMutiText("text_449"));

                ShowBuildingFeature2(2, 2);
                SetFeature2Icon("icon_tobattle");
                SetFeature2Text(App.Instance.TextMgr.GetMutiText("text_447"));
            }
            //内政建筑
            else if (GlobalTypeExtension.IsDecoBuilding((GlobalType)data.viewData.type))
            {
                // This check comes last, so any type code matched by an earlier branch takes that
                // branch even if IsDecoBuilding would also accept it. Sell sits at -50 and info at
                // 50.
                ShowSell(1, 2);

                ShowBuildingFeature(2, 2);
                SetFeatureIcon("icon_info");
                SetFeatureText(App.Instance.TextMgr.GetMutiText("text_755"));
            }            
        }

        /// <summary>
        /// Shows only the speed-up button, centred. The building's type plays no part in this
        /// layout.
        /// </summary>
        public void ShowConstructSelect()
        {
            HideAll();

            SampleBuildingDataComp data = (buildingObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp);

            ShowSpeedUp(1, 1);            
        }

        /// <summary>
        /// Four type codes also get the info button beside speed-up, and HandleBuildingFeatureMsg
        /// routes all four to ShowInfo. Every other type gets speed-up alone.
        /// </summary>
        public void ShowProduceSelect()
        {
            HideAll();
            SampleBuildingDataComp data = (buildingObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp);

            if (data.viewData.type == 10000011 || data.viewData.type == 10000013 || data.viewData.type == 10000008 || data.viewData.type == 10000010)
            {
                // Speed-up at -50 and info at 50.
                ShowSpeedUp(1, 2);
                ShowBuildingFeature(2, 2);
                SetFeatureIcon("icon_info");
                SetFeatureText(App.Instance.TextMgr.GetMutiText("text_755"));
            }
            else
            {
                ShowSpeedUp(1, 1);
            }
        }

        /// <summary>
        /// Same single centred speed-up button as ShowConstructSelect.
        /// </summary>
        public void ShowUpgradeSelect()
        {
            HideAll();
            SampleBuildingDataComp data = (buildingObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp);

            ShowSpeedUp(1, 1);
            
        }

		/// <summary>
		/// Called by every click handler before it acts. It switches buildingObj's state machine to
		/// state 1 and clears selectedBuilding on the scene's operation manager. That manager must
		/// be a BuildingOperationMgr, or the as-cast yields null and the assignment throws.
		/// </summary>
		private void SetUnSelected()
		{
            //我们要将选择了的对象的选择栏取消掉
            buildingObj.StateMgr.ChangeToState(1);
		
            BuildingOperationMgr mgr = ((App.Instance.LogicSceneMgr.OpMgr as BuildingOperationMgr));
            mgr.selectedBuilding = null;
		}

        //出售
        private void HandleSellBuildingMsg(GUIMsg msg)
        {
            // Sell button. Nothing is sold here; the handler builds a confirmation message and
            // leaves the request to Sell.
            if (msgLock)
            {
                return;
            }
            
            // The lock is taken before any work, so a repeated click that arrives while the dialog
            // is opening is dropped.
            msgLock = true;

            SetUnSelected();

            BuildingSellInfoFrame frame = (App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.BuildingSellInfo) as BuildingSellInfoFrame);

            // text_522 is a template with {0} for the building name and {1} for the sell price.
            string info = App.Instance.TextMgr.GetMutiText("text_522");
            SampleBuildingDataComp data = (buildingObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp);
            PBBuildingConf clickBuildingConf = App.Instance.configMgr.GetBuildingConf(data.viewData.type);
            string s = App.Instance.TextMgr.GetMutiText(clickBuildingConf.nameId);

            info = info.Replace("{0}", s);
            // The price comes from upgradeConf indexed by the current level, so a building at
            // level 3 reads entry 3 of its config's list.
            string str2 = clickBuildingConf.upgradeConf[data.viewData.level].sellGold.ToString();
            info = info.Replace("{1}", str2);

            // Sell runs when the dialog raises OnDialogConfirm. The message and the cancel button
            // are set before the frame is activated, so the dialog opens with them.
            CommonDialogFrame.instance.OnDialogConfirm += Sell;
            CommonDialogFrame.instance.message = info;
            CommonDialogFrame.instance.ShowCancelButton = true;

            App.Instance.GUIFrameMgr.Active(GUIFrameID.CommonDialog);
            App.Instance.SoundMgr.Play(AudioResources.clickbutton);

        }

        /// <summary>
        /// Callback from the confirm dialog. On true it puts the building back in state 1 and sends
        /// the sell request for buildingObj. On false nothing happens, and msgLock stays set until
        /// the next Active.
        /// </summary>
        public void Sell(bool confirm)
        {
            if (confirm)
            {
                buildingObj.StateMgr.ChangeToState(1);

                Http_Building_Sender.SellBuildingRequest(buildingObj);
            }
        }

        //移动
        private void HandleTransformBuildingMsg(GUIMsg msg)
        {
            // Move button. The current game state must be a BuildingState, which starts a
            // translate operation on buildingObj, and the camera must be running a NormalCamAI,
            // which then changes view. This is the only handler here that plays no click sound.
            if (msgLock)
            {
                return;
            }

            msgLock = true;

            SetUnSelected();
            
            (App.Instance.GameStateMgr.CurrentState as BuildingState).ToTranslateOperation(buildingObj);
			NormalCamAI nrmCam = App.Instance.LogicSceneMgr.GameCamera.CurCameraAI as NormalCamAI;
			nrmCam.ChangeView();
        }

        //升级
        private void HandleUpgradeBuildingMsg(GUIMsg msg)
        {
            // Logged before the lock check, so ignored repeat clicks are logged too.
            Logger.Log("HandleUpgradeBuildingMsgHandleUpgradeBuildingMsg");
            if (msgLock)
            {
                return;
            }

            msgLock = true;

            SetUnSelected();

            SampleBuildingDataComp data = (buildingObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp);
            DataSysUser userDataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
           
            PBBuildingUpgradeConf conf = App.Instance.configMgr.GetBuildingUpgradeConf(data.viewData.type, data.viewData.level + 1);
            BuildingUpgradeInfoFrame frame = (App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.BuildingUpgradeInfo) as BuildingUpgradeInfoFrame);

            // The info frame receives the building and a data object with its type and current
            // level before it is activated, so both are in place when it shows.
            BuildingUpgradeInfoData cpt = new BuildingUpgradeInfoData();
            cpt.buildingId = data.viewData.type;
            cpt.buildingLevel = data.viewData.level;
            frame.buildingObj = buildingObj;
            frame.infoData = cpt;
           
            App.Instance.GUIFrameMgr.Active(GUIFrameID.BuildingUpgradeInfo);
            App.Instance.SoundMgr.Play(AudioResources.clickbutton);

        }

        //加速
        private void HandleSpeedupMsg(GUIMsg msg)
        {
            // Speed-up button. The mojo price for finishing the current timer is worked out from
            // timeLeft, checked against the player's balance, and confirmed before any request is
            // sent.
            if (msgLock)
            {
                return;
            }

            msgLock = true;

            SetUnSelected();

            SampleBuildingDataComp data = (buildingObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp);



            float cost = 0;
            // timeLeft is in seconds; 5400 s gives 1.5 hours.
            float hour = (data.viewData.timeLeft / 3600f);
            // The cost rises piecewise with hours left, at a lower rate per hour for longer waits.
            // The pieces meet at 0.5 h (3), 2 h (9), 12 h (39) and 24 h (63).
            if (hour < 0.5)
            {
                cost = 6 * hour;
            }
            else if (hour <= 2)
            {
                // Example: 1.5 hours costs 4 × 1.5 + 1 = 7.
                cost = 4 * hour + 1f;
            }
            else if (hour <= 12)
            {
                // Example: 6 hours costs 3 × 6 + 3 = 21.
                cost = 3 * hour + 3f;
            }
            else if (hour <= 24)
            {
                cost = 2 * hour + 15f;
            }
            else if (hour > 24)
            {
                cost = 1 * hour + 39f;
            }

            // Adds one and truncates: 7.0 becomes 8 and 6.3 becomes 7, so a timer at 0 seconds
            // still costs 1.
            int costInt = (int)(cost + 1);

            DataSysUser userDataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;

            // With too little mojo the shop frame's handler takes over and no dialog opens. The
            // lock and unselection done above remain in effect.
            if (userDataSys.user.mojo < costInt)
            {
                ShopFrame.Instance.DealInsufficientMojo(null);
                return;
            }

            string info = App.Instance.TextMgr.GetMutiText("text_613");
            // text_613 carries {0} for the price, shown as a whole number.
            info = info.Replace("{0}", costInt.ToString());

            CommonDialogFrame.instance.OnDialogConfirm += SpeedUp;
            CommonDialogFrame.instance.ShowCancelButton = true;
            CommonDialogFrame.instance.message = info;
            App.Instance.GUIFrameMgr.Active(GUIFrameID.CommonDialog);
            App.Instance.SoundMgr.Play(AudioResources.clickbutton);
        }

        /// <summary>
        /// Callback from the confirm dialog. On true it plays the finish sound, sends the speed-up
        /// request, and then raises one HarvestSoldierEvent marked isSpeedUp for each production
        /// entry of type 1. Those events use the building's current view data and are sent right
        /// after the request call.
        /// </summary>
        public void SpeedUp(bool confirm)
        {
            if (confirm)
            {
                App.Instance.SoundMgr.Play(AudioResources.training_finished);

                Http_Building_Sender.SpeedUpBuildingRequest(buildingObj);                

                SampleBuildingDataComp data = (buildingObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp);

                foreach (PBViewBuilding.PBViewBuildingProduction production in data.viewData.productions)
                {
                    if (production.productionType == 1)
                    {
                        HarvestSoldierEvent ev = new HarvestSoldierEvent(production.production, production.productionCount, data.viewData.key);
                        ev.isSpeedUp = true;
                        App.Instance.EventMgr.SendEvent(ev);
                    }
                }

            }

        }

        //功能
        private void HandleBuildingFeatureMsg(GUIMsg msg)
        {
           // Dispatches the first feature button by type code, matching the icons and captions
           // ShowNormalSelect gives that button. A type with no branch only plays the click sound.
           if (msgLock)
            {
                return;
            }

            msgLock = true;

            SetUnSelected();

            SampleBuildingDataComp data = (buildingObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp);

            //主城
            if (data.viewData.type == 10000001)
            {
                App.Instance.GUIFrameMgr.Active(GUIFrameID.Castle);
            }
            //兵营
            else if (data.viewData.type == 10000002)
            {
                ShowInfo();
            }
            //马厩
            else if (data.viewData.type == 10000003)
            {
                ShowInfo();
            }
            //训练场
            else if (data.viewData.type == 10000016)
            {
                // Reached from the type-10000016 button, whose look ShowNormalSelect leaves unset.
                App.Instance.GUIFrameMgr.Active(GUIFrameID.Arena);
            }
            //军械库
            else if (data.viewData.type == 10000004)
            {
                // The science frame is given the building before it is activated.
                ScienceUpgradeFrame.Instance.m_curObj = buildingObj;
                App.Instance.GUIFrameMgr.Active(GUIFrameID.ScienceUpgrade);
            }
            //装备
            else if (data.viewData.type == 10000005)
            {
                App.Instance.GUIFrameMgr.Active(GUIFrameID.EquipUpgrade);
            }
            else if (data.viewData.type == 10000006)
            {
                App.Instance.GUIFrameMgr.Active(GUIFrameID.Bistro);
            }
            //神殿
            else if (data.viewData.type == 10000014)
            {
                App.Instance.GUIFrameMgr.Active(GUIFrameID.HeroAltar);
            }
            //符文祭台
            else if (data.viewData.type == 10000015)
            {
                App.Instance.GUIFrameMgr.Active(GUIFrameID.Gem);
            }
            //高级军营
            else if (data.viewData.type == 10000008 || data.viewData.type == 10000010)
            {
                // Info buttons here and in the deco fallback all open the shared info frame
                // through ShowInfo.
                ShowInfo();
            }
            //攻城器械
            else if (data.viewData.type == 10000011 || data.viewData.type == 10000013)
            {
                ShowInfo();
            }
            //Ashland
            else if (data.viewData.type == 10000018)
            {
                App.Instance.GUIFrameMgr.Active(GUIFrameID.EventAdventure);
            }
            //Honor Arena
            else if (data.viewData.type == 10000019)
            {
                App.Instance.GUIFrameMgr.Active(GUIFrameID.ArenaShop);
            }
            //遗迹
            else if (data.viewData.type == 10000017)
            {
                App.Instance.GUIFrameMgr.Active(GUIFrameID.Loot);
            }
            //内政建筑
            else if (GlobalTypeExtension.IsDecoBuilding((GlobalType)data.viewData.type))
            {
                // Checked last, like in ShowNormalSelect, so earlier type codes keep their own
                // branches.
                ShowInfo();
            }

            // Played for every click that passes the lock, whichever branch ran or if none did.
            App.Instance.SoundMgr.Play(AudioResources.clickbutton);
        }
        /// <summary>
        /// Gives buildingObj to the deco info frame and then activates it. The direct cast throws
        /// if the frame registered under DecoBuildingInfo is of another type.
        /// </summary>
        private void ShowInfo()
        {
            DecoBuildingInfoFrame frame = (DecoBuildingInfoFrame)App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.DecoBuildingInfo);
            frame.buildingObj = buildingObj;
            App.Instance.GUIFrameMgr.Active(GUIFrameID.DecoBuildingInfo);
        }

        /// <summary>
        /// Second feature button. Only some types have a branch with an action; the empty branches
        /// make the others do nothing but play the click sound.
        /// </summary>
        private void HandleBuildingFeature2Msg(GUIMsg msg)
        {
            if (msgLock)
            {
                return;
            }

            msgLock = true;

            SetUnSelected();

            SampleBuildingDataComp data = (buildingObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp);

            //主城
            if (data.viewData.type == 10000001)
            {
            }
            //兵营
            else if (data.viewData.type == 10000002)
            {
               
            }
            //马厩
            else if (data.viewData.type == 10000003)
            {
               
            }
            //军械库
            else if (data.viewData.type == 10000004)
            {
               
            }
            //装备
            else if (data.viewData.type == 10000005)
            {
                // Matches the inlay icon and caption ShowNormalSelect puts on this slot for the
                // same type.
                App.Instance.GUIFrameMgr.Active(GUIFrameID.EquipInlay);                
            }
            else if (data.viewData.type == 10000006)
            {
               
            }
            //神殿
            else if (data.viewData.type == 10000014)
            {
                // Opened through the mystery shop frame's own static reference rather than
                // GUIFrameMgr.Active.
                MysteryShopFrame.mThis.ShowMysteryShopFrame();
            }
            //符文祭台
            else if (data.viewData.type == 10000015)
            {
                App.Instance.GUIFrameMgr.Active(GUIFrameID.EquipUpgrade);
            }
            //高级军营
            else if (data.viewData.type == 10000008 || data.viewData.type == 10000010)
            {

                // Both the recruitment frame and the recruitment data system are pointed at this
                // building, the latter by its DataID, before the frame is activated.
                SoldierRecruitmentFrame frame = (App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.SoldierRecruitment) as SoldierRecruitmentFrame);
                frame.mBuilding = buildingObj;
                DataSysSoldierRecruitment dataSys = App.Instance.DataSysMgr.GetDataSys(DataSysID.SoldierRecruitment) as DataSysSoldierRecruitment;
                dataSys.mCurrBuildingInstanceId = buildingObj.DataID;
                App.Instance.GUIFrameMgr.Active(GUIFrameID.SoldierRecruitment);
            }
            //攻城器械
            else if (data.viewData.type == 10000011 || data.viewData.type == 10000013)
            {
                // The upgrade frame receives the building before activation, in the same way as
                // the recruitment branch above.
                SoldierUpgradeFrame frame = (App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.SoldierUpgrade) as SoldierUpgradeFrame);
                frame.mBuilding = buildingObj;
                App.Instance.GUIFrameMgr.Active(GUIFrameID.SoldierUpgrade);
            }
            //Honor Arena
            else if (data.viewData.type == 10000019)
            {
                App.Instance.GUIFrameMgr.Active(GUIFrameID.BattleList);
            }
            //遗迹
            else if (data.viewData.type == 10000017)
            {
                // Marks the artifact frame as opened from this menu before activating it.
                ArtifactFrame artFrame = (ArtifactFrame)App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.Artifact);
                artFrame.FromBuildingMenu = true;
                App.Instance.GUIFrameMgr.Active(GUIFrameID.Artifact);
            }

            // Played after every branch, including the empty ones.
            App.Instance.SoundMgr.Play(AudioResources.clickbutton);
        }

        /// <summary>
        /// Third feature button. Only types 10000005 and 10000014 open anything, and they are also
        /// the only two types ShowNormalSelect gives a third button.
        /// </summary>
        private void HandleBuildingFeature3Msg(GUIMsg msg)
        {
            if (msgLock)
            {
                return;
            }

            msgLock = true;

            SetUnSelected();

            SampleBuildingDataComp data = (buildingObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp);

            //主城
            if (data.viewData.type == 10000001)
            {
            }
            //兵营
            else if (data.viewData.type == 10000002)
            {
               
            }
            //马厩
            else if (data.viewData.type == 10000003)
            {
                
            }
            //军械库
            else if (data.viewData.type == 10000004)
            {
                
            }
            //装备
            else if (data.viewData.type == 10000005)
            {
                // Opened through the fragment frame's static instance rather than
                // GUIFrameMgr.Active.
                EquipFragmentFrame.instance.ShowEquipFragmentFrame();
            }
            else if (data.viewData.type == 10000006)
            {
                
            }
            //神殿
            else if (data.viewData.type == 10000014)
            {
                // Matches the third-slot icon and caption ShowNormalSelect sets for this type.
                App.Instance.GUIFrameMgr.Active(GUIFrameID.HeroList);
            }
            //符文祭台
            else if (data.viewData.type == 10000015)
            {   
                
            }
            //高级军营
            else if (data.viewData.type == 10000008 || data.viewData.type == 10000010)
            {

               
            }
            //攻城器械
            else if (data.viewData.type == 10000011 || data.viewData.type == 10000013)
            {
                
            }
            //内政建筑
            else if (GlobalTypeExtension.IsDecoBuilding((GlobalType)data.viewData.type))
            {

            }

            // Played after every branch, including the empty ones.
            App.Instance.SoundMgr.Play(AudioResources.clickbutton);
        }

        /// <summary>
        /// Fourth feature button. Only type 10000014, the one type ShowNormalSelect gives a fourth
        /// button, opens a frame.
        /// </summary>
        private void HandleBuildingFeature4Msg(GUIMsg msg)
        {
            if (msgLock)
            {
                return;
            }

            msgLock = true;

            SetUnSelected();

            SampleBuildingDataComp data = (buildingObj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp);

            //主城
            if (data.viewData.type == 10000001)
            {
            }
            //兵营
            else if (data.viewData.type == 10000002)
            {
                
            }
            //马厩
            else if (data.viewData.type == 10000003)
            {
               
            }
            //军械库
            else if (data.viewData.type == 10000004)
            {
                
            }
            //装备
            else if (data.viewData.type == 10000005)
            {
                
            }
            else if (data.viewData.type == 10000006)
            {
                
            }
            //神殿
            else if (data.viewData.type == 10000014)
            {
                // Matches the fourth-slot icon and caption set in ShowNormalSelect.
                App.Instance.GUIFrameMgr.Active(GUIFrameID.HeroSoulList);
            }
            //符文祭台
            else if (data.viewData.type == 10000015)
            {

            }
            //高级军营
            else if (data.viewData.type == 10000008 || data.viewData.type == 10000010)
            {

            }
            //攻城器械
            else if (data.viewData.type == 10000011 || data.viewData.type == 10000013)
            {
            }
            //内政建筑
            else if (GlobalTypeExtension.IsDecoBuilding((GlobalType)data.viewData.type))
            {
            }

            // Played for every click that passes the lock, whichever branch ran.
            App.Instance.SoundMgr.Play(AudioResources.clickbutton);
        }


    }

}
