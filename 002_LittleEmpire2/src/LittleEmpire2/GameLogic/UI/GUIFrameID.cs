/*
 * Gives each GUI frame a fixed integer id. GUIFrameMgr registers, activates, stacks and looks up
 * frames by this id, and GUIFrameFact builds and destroys them by it. The values fall into numeric
 * blocks: 1–62, 100–105 (login and account screens), 150, 200–218 (hero screens), 300–304 (battle
 * screens), 400–409 (bag, equipment and gem screens), 499, 500–507 (alliance screens) and 601–755.
 * Some ids also carry behaviour in GUIFrameMgr, such as MainUI, VisitUserMain and ShopCount, and
 * four ids that the newbie guide can block.
 */
namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Contains only const ints and is used through those constants. Values must stay distinct:
    /// GUIFrameMgr.Register skips a frame whose id is already in its dictionary, so two screens
    /// sharing a value would leave the second unregistered, and every Active, DeActive or
    /// DestroyFrame call with that value would reach the first. IsNewbieguideForbidenFrm also
    /// compares an id with the guide's mArrowDesc.CanvasType, so renumbering a constant must be
    /// matched wherever that guide value is set.
    /// </summary>
    public class GUIFrameID
    {
        /// <summary>
        /// BuildBundleGUI builds MessageBox alongside BundleDownload and CommonDialog.
        /// DestroyGlobalUI releases it, not DestroyBundleGUI.
        /// </summary>
        public const int MessageBox = 1;

        /**Loading界面**/
        public const int Loading = 2;

        /**UILogin界面，未使用**/
        public const int UILogin = 3;

        public const int Reserved4 = 4;

        /** 主界面**/
        public const int MainUI = 5;

        /** 建造菜单新界面**/
        public const int BuildingMenuCreate = 6;

        /** 选中建筑时菜单-点选建筑**/
        public const int BuildingMenuSelect = 7;

        /** 采集菜单**/
        public const int HarvestMenu = 8;

        /** 建筑物信息**/
        public const int Box = 9;

        /** 建筑物列表**/
        public const int BuildingList = 10;

        /** 兵营招募列表**/
        public const int SoldierRecruitment = 11;

        /** 兵营兵种详细信息**/
        public const int SoldierInformation = 12;

        /** 士兵升级**/
        public const int SoldierUpgrade = 13;

        /** 士兵升级详细信息**/
        public const int SoldierUpgradeInformation = 14;

        /** 研究院升级**/
        public const int ScienceUpgrade = 15;

        /** 英雄科技升级**/
        public const int HeroScienceUpgrade = 16;

        /** 城市主界面**/
        public const int CityMainUI = 17;

        /** 邮件界面**/
        public const int MailUI = 18;

        /** 竞技场**/
        public const int Arena = 19;

        /** 建筑物升级信息**/
        public const int BuildingUpgradeInfo = 20;

        /** 建筑物出售信息**/
        public const int BuildingSellInfo = 21;

        /** 系统消息详细信息**/
        public const int SysMailContent = 22;

        /** 玩家邮件详细信息**/
        public const int PlayerMailContent = 23;

        /** 写邮件界面**/
        public const int MailCompose = 24;

        /** 社交系统界面**/
        public const int SocialDialog = 25;

        /** 好友界面**/
        public const int Friends = 26;

        /// <summary>
        /// PushStoreFrame excludes this id as well as MainUI, so a stored frame set never reopens
        /// it. StoreFrame excludes only MainUI.
        /// </summary>
        public const int VisitUserMain = 27;

        /** 协助加速界面**/
        public const int HelpSpeedUp = 28;

        /** 玩家交互面板**/
        public const int PlayerInteraction = 29;

        /**
         * 查找玩家界面 
         */
        public const int FindUser = 30;

        /** 拓展好友上限**/
        public const int ExtendFriend = 31;

        /** 英雄出战界面**/
        public const int FightHero = 32;

        /** 战役选择界面**/
        public const int BattleList = 33;

        /** 战斗挑战界面**/
        public const int Challenge = 34;

        /** 新手引导任务列表界面**/
        public const int TaskList = 35;

        /** 加速队列界面 **/
        public const int SpeedUpBuilding = 36;

        /** 城堡界面 **/
        public const int Castle = 37;

        /**商店界面**/
        public const int Shop = 38;

        /**任务完成界面**/
        public const int TaskComplete = 39;

        /** 开拓地界**/
        public const int ExpandTerrain = 40;

        /** 修改头像**/
        public const int ChangeHead = 41;

        /** 获得材料界面 **/
        public const int GetMaterial = 42;

        /** 网络等待 **/
        public const int NetWait = 43;

        public const int Reserved44 = 44;

        /** 文物系统主界面**/
        public const int Artifact = 45;

        /** 文物Information1界面**/
        public const int ArtifactInfo = 46;

        /** 文物强化界面**/
        public const int ArtifactEnhance = 47;

        /** 文物强化选择界面**/
        public const int ArtifactEnhanceSelection = 48;

        /** 玩家信息界面**/
        public const int PlayerInfo = 49;

        /** 设置信息界面**/
        public const int Setting = 50;

        /** 英雄属性详情界面**/
        public const int HeroAttrDetail = 51;

        /** 开拓地格扩展界面**/
        public const int ExpandTerrainWin = 52;

        /** 冒险关卡详细界面 **/
        public const int AdventureLevelInfo = 53;

        /** 战报界面 **/
        public const int BattleReport = 54;

        /** 冒险领奖界面 **/
        public const int AdventureReward = 55;

        /** 领取奖励界面 **/
        public const int ReceiveReward = 56;

        /**扫荡结果窗口 **/
        public const int AdventureSweepResult = 57;

        /**装饰性建筑详情界面 **/
        public const int DecoBuildingInfo = 58;

        /**剧情界面 **/
        public const int Scenario = 59;

        /**事件 **/
        public const int EventAdventure = 60;

        /**事件地二级界面 **/
        public const int EventAdventureLevelInfo = 61;

        /** 文物穿戴界面 **/
        public const int ArtifactWear = 62;

        /** 快速登录界面 **/
        public const int QuickLogin = 100;

        /** 账户登录界面 **/
        public const int AccountLogin = 101;

        /** Module of changing account password **/
        public const int AccountChangePassword = 102;

        /** 账户注册界面 **/
        public const int AccountRegister = 103;

        /** 账户服务器选择界面 **/
        public const int ServerSelect = 104;

        /** Model of Login account list **/
        public const int LoginedAccountList = 105;

        /** 进度条条**/
        public const int BundleDownload = 150;

        /** 英雄餐馆主界面**/
        public const int Bistro = 200;

        /** 英雄信息界面**/
        public const int HeroInformation = 201;

        /** 英雄列表界面**/
        public const int HeroList = 202;

        /** 英雄继承界面**/
        public const int HeroInherit = 203;

        /** 英雄进化确认界面**/
        public const int HeroEvolveConform = 204;

        /** 装备信息界面**/
        public const int EquipInfo = 205;

        /** 天赋装备信息界面**/
        public const int EquipInformation = 206;

        /** 英雄录用界面**/
        public const int RecruitPreview = 207;

        /** 寻访界面**/
        public const int HeroSearch = 208;

        /** 寻访预览界面**/
        public const int HeroSearchPreview = 209;

        /** 英雄招募界面**/
        public const int RecruitHero = 210;

        /** 招募将魂界面**/
        public const int RecruitSoul = 211;

        /** 英雄出战界面**/
        public const int HeroToBattle = 212;

        /** 英雄选择界面**/
        public const int HeroChoose = 213;

        /** 酒馆抽卡界面**/
        public const int BistroLottery = 214;

        /** 英雄技能升级界面 **/
        public const int SkillLevelUp = 215;

        /** 装备升级界面 **/
        public const int EquipUpgrade = 216;

        /** 宝石镶嵌界面 **/
        public const int EquipInlay = 217;

        /** 将魂总览界面 **/
        public const int HeroSoulList = 218;

        /** 战斗系统界面**/
        public const int BattleMain = 300;

        /** 战斗结果界面**/
        public const int BattleResult = 301;

        /** 战斗敌军界面**/
        public const int EnemyWarriorTips = 302;

        /** 阵型设定界面**/
        public const int Formation = 303;

        /** 阵型命名界面**/
        public const int FormationSetName = 304;

        /** 背包界面**/
        public const int Bag = 400;

        /** 道具确认界面**/
        public const int ItemConfirm = 401;

        /** 装备强化界面**/
        public const int EquipStrengthen = 402;

        /** 装备分解界面**/
        public const int EquipDecompose = 403;

        /** 宝石合成界面**/
        public const int GemSynthesis = 404;

        /** 宝石镶嵌界面**/
        public const int GemInlay = 405;

        /** 天赋装备总览界面**/
        public const int Equip = 406;

        /** 宝石总览界面**/
        public const int Gem = 407;

        /** 穿戴装备选择界面**/
        public const int EquipChoose = 408;

        /** 穿戴宝石选择界面**/
        public const int GemChoose = 409;

        /**无焦点模态界面**/
        public const int CommonDialog = 499;

        /**帮会主界面**/
        public const int AllianceMain = 500;

        /**帮会列表界面**/
        public const int AllianceList = 501;

        /**帮会图标选择界面**/
        public const int AllianceIconChoose = 502;

        /**帮会信息界面**/
        public const int AllianceInformation = 503;

        /**帮会管理 - 帮会成员信息界面**/
        public const int AllianceMemberInfo = 504;

        /**帮会创建界面**/
        public const int AllianceCreate = 505;

        /**帮会管理 - 申请列表界面**/
        public const int AllianceApplyList = 506;

        /**帮会管理 - 捐赠界面**/
        public const int AllianceDonate = 507;

        /** 宝箱列表界面 **/
        public const int Loot = 601;

        /** 碎片详细界面 **/
        public const int ArtifactFragmentInfo = 602;

        /** 碎片合成界面 **/
        public const int LootList = 605;

        /** 商店购买次数确认框界面 **/
        public const int ShopCount = 701;

        /** 玩家升级/强化范围界面 **/
        public const int PlayerUpgrade = 710;

        /** 玩家道具交互界面 **/
        public const int ItemInteractionUI = 715;

        /** 英雄祭坛界面 **/
        public const int HeroAltar = 720;

        /** 英雄祭坛选择 **/
        public const int HeroAltarChoose = 721;

        /** 战力介绍 **/
        public const int DescriptionDialog = 731;

        /** 碎片查看 **/
        public const int EquipFragment = 741;

        /** 神秘商店界面 **/
        public const int MysteryShop = 751;

        /** 竞技场商店界面 **/
        public const int ArenaShop = 752;

        /** 输入名称界面 **/
        public const int CreateName = 753;

        /** 建筑倒计时 **/
        public const int CountDown = 754;

        /** 建筑信息 **/
        public const int CommonBuildingInfo = 755;
    }
}
