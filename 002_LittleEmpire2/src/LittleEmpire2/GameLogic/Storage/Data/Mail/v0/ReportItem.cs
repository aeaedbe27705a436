/*
 * Holds one battle or grab report as a mail item. It carries a flat set of settable fields, six
 * lists of ReportReward entries, and read-only views that turn some of its string fields into
 * integer lists through SysUtil.StringToIntList on every read. The constructor gives every string
 * field an empty value and every list a fresh empty list, so a new item needs no null checks
 * before use. playerFragmentName combines the inherited mail Type and localization key with the
 * player name and either the banner or an artifact fragment name. It implements IUpgradable, the
 * interface that VersionedLoader's upgrade chain requires.
 */
namespace LittleEmpire2.GameLogic.Storage.Data.Mail.v0 {
  public class ReportItem : BaseItem, IUpgradable {
#region fields
    /// <summary>
    /// A value type, so an entry read out of one of the lists is a copy: changing its fields leaves
    /// the stored entry as it was until the copy is assigned back into the list.
    /// </summary>
    public struct ReportReward {
      public int itemId;
      public int count;
      public int level;
      public int progressBarTime;
    }

    private int _prestigeChange;
    private int _totalPrestigeChange;
    private int _attackAdvantage;
    private string _playerIcon;
    private string _playerName;
    /// <summary>
    /// Used as the second format argument of playerFragmentName for attack and defence reports.
    /// </summary>
    private int _banner;
    private int _totalScore;
    private float _stormFrontTime;
    private string _playerGuild;
    /// <summary>
    /// Besides its own property, this string is the source that the slice view parses into
    /// integers.
    /// </summary>
    private string _attackSupremeScore;
    private int _attackRoundNumber;
    private int _defenceRoundNumber;
    private float _fightTime;
    private bool _playerTemple;
    private bool _isAttackingWin;
    /// <summary>
    /// Starts as the default DateTime value (DateTime.MinValue) until a caller sets it.
    /// </summary>
    private System.DateTime _sendTime;
    /// <summary>
    /// Parsed into integers by the killCount view.
    /// </summary>
    private string _killCountList;
    private bool _isGrabQueueMax;
    /// <summary>
    /// Parsed into integers by the hpmp view.
    /// </summary>
    private string _extraShowInfo;
    /// <summary>
    /// Besides its own property, this string is the source that the backups view parses.
    /// </summary>
    private string _mojoCost;
    /// <summary>
    /// Passed to GetArtifactFragmentConf in playerFragmentName for grab reports, so it must name a
    /// known fragment before that property is read for those types.
    /// </summary>
    private int _gridId;
    private string _playerHeadFrame;
    private int _adventureHP;
    private int _adventureMaxHP;
    /// <summary>
    /// Parsed into integers by the attackers view.
    /// </summary>
    private string _fightInfo;
    private int _uid;
    private bool _isFriend;
    private string _goldCost;
    private System.Collections.Generic.List<ReportReward> _adventureWin;
    private System.Collections.Generic.List<ReportReward> _adventureMajorWin;
    private System.Collections.Generic.List<ReportReward> _adventureDraw;
    private string _adventureEffect;
    private string _attackedUserName;
    private int _attackedUserLevel;
    private int _attackedUserIcon;
    private string _attackedAllianceNick;
    private string _defenseUserName;
    private int _defenseUserLevel;
    private int _defenseUserIcon;
    private string _defenseAllianceNick;
    private string _attackWarriorDead;
    private bool _leftWin;
    private string _defenseWarriorDead;
    private float _powerRankAttack;
    private float _powerRankDefense;
    private int _configVersionId;
    private string _leftArmyData;
    private string _manipulations;
    private int _mode;
    private int _randomSeed;
    private string _rightArmyData;
    private int _versionId;
    private System.Collections.Generic.List<ReportReward> _attackReports;
    private System.Collections.Generic.List<ReportReward> _defenseReports;
    private System.Collections.Generic.List<ReportReward> _failureRewardList;
    private string _shipIds;
    private int _shipmentLevel;
    private int _loseEnergyValue;
    private int _shipIdFromClient;
#endregion

    /// <summary>
    /// mailId and parentId go straight to BaseItem. Every string field starts empty and each of the
    /// six reward lists starts as its own new empty List. Fields not set here, such as _banner,
    /// _gridId, _fightTime and _isFriend, keep the language default of zero or false. The inherited
    /// _localizationKey is also cleared here.
    /// </summary>
    public ReportItem (long mailId, long parentId) : base (mailId, parentId) {
      _localizationKey = string.Empty;
      _prestigeChange = 0;
      _mojoCost = string.Empty;
      _uid = 0;
      _goldCost = string.Empty;
      _attackSupremeScore = string.Empty;
      _totalScore = 0;
      _attackRoundNumber = 0;
      _extraShowInfo = string.Empty;
      _fightInfo = string.Empty;
      _defenceRoundNumber = 0;
      _totalPrestigeChange = 0;
      _isGrabQueueMax = false;
      _isAttackingWin = false;
      _sendTime = new System.DateTime ();
      _killCountList = string.Empty;
      _adventureHP = 0;
      _adventureMaxHP = 0;
      _playerTemple = false;
      _attackAdvantage = 0;
      _playerIcon = string.Empty;
      _playerName = string.Empty;
      _playerGuild = string.Empty;
      _playerHeadFrame = string.Empty;
      _adventureWin = new System.Collections.Generic.List<ReportReward>();
      _adventureMajorWin = new System.Collections.Generic.List<ReportReward>();
      _adventureDraw = new System.Collections.Generic.List<ReportReward>();
      _adventureEffect = string.Empty;
      _attackedUserName = string.Empty;
      _attackedAllianceNick = string.Empty;
      _defenseUserName = string.Empty;
      _defenseAllianceNick = string.Empty;
      _attackWarriorDead = string.Empty;
      _defenseWarriorDead = string.Empty;
      _leftArmyData = string.Empty;
      _manipulations = string.Empty;
      _rightArmyData = string.Empty;
      _attackReports = new System.Collections.Generic.List<ReportReward>();
      _defenseReports = new System.Collections.Generic.List<ReportReward>();
      _failureRewardList = new System.Collections.Generic.List<ReportReward>();
      _shipIds = string.Empty;
    }

    /// <summary>
    /// Builds an item with mail id 0 and parent 0. StorageTest's sample data uses this form and
    /// then assigns Id afterwards.
    /// </summary>
    public ReportItem (): this (0, 0) { }

    public int prestigeChange {
      get { return _prestigeChange; }
      set{ _prestigeChange = value; }
    }

    public int totalPrestigeChange {
      get { return _totalPrestigeChange; }
      set { _totalPrestigeChange = value; }
    }

    public int attackAdvantage {
      get { return _attackAdvantage; }
      set { _attackAdvantage = value; }
    }

    public string playerIcon {
      get { return _playerIcon; }
      set { _playerIcon = value; }
    }

    public string playerName {
      get{ return _playerName; }
      set{ _playerName = value; }
    }

    public int banner {
      get { return _banner; }
      set { _banner = value; }
    }

    public int totalScore {
      get { return _totalScore; }
      set { _totalScore = value; }
    }

    public float stormFrontTime {
      get { return _stormFrontTime; }
      set { _stormFrontTime = value; }
    }

    public string playerGuild {
      get { return _playerGuild; }
      set { _playerGuild = value; }
    }

    public string attackSupremeScore {
      get { return _attackSupremeScore; }
      set { _attackSupremeScore = value; }
    }

    public int attackRoundNumber {
      get { return _attackRoundNumber; }
      set { _attackRoundNumber = value; }
    }

    public int defenceRoundNumber {
      get { return _defenceRoundNumber; }
      set { _defenceRoundNumber = value; }
    }

    public float fightTime  {
      get { return _fightTime; }
      set { _fightTime = value; }
    }

    public bool playerTemple {
      get { return _playerTemple; }
      set { _playerTemple = value; }
    }

    public bool isAttackingWin {
      get { return _isAttackingWin; }
      set { _isAttackingWin = value;	}
    }

    /// <summary>
    /// Whether the opponent is a friend; shown as a marker on the report row.
    /// </summary>
    public bool IsFriend {
      get { return _isFriend; }
      set { _isFriend = value; }
    }

    public System.DateTime sendTime {
      get { return _sendTime; }
      set { _sendTime = value;	}
    }

    public string killCountList {
      get { return _killCountList; }
      set { _killCountList = value; }
    }

    public bool isGrabQueueMax {
      get { return _isGrabQueueMax; }
      set { _isGrabQueueMax = value; }
    }

    public string extraShowInfo {
      get { return _extraShowInfo; }
      set { _extraShowInfo = value; }
    }

    public string mojoCost {
      get { return _mojoCost; }
      set { _mojoCost = value; }
    }

    public int gridId {
      get { return _gridId; }
      set { _gridId = value; }
    }

    public string playerHeadFrame {
      get { return _playerHeadFrame; }
      set { _playerHeadFrame = value; }
    }

    public int adventureHP {
      get { return _adventureHP; }
      set { _adventureHP = value; }
    }

    public int adventureMaxHP {
      get { return _adventureMaxHP; }
      set { _adventureMaxHP = value; }
    }

    public string fightInfo {
      get { return _fightInfo; }
      set { _fightInfo = value; }
    }

    public int uid {
      get { return _uid; }
      set { _uid = value; }
    }

    public string goldCost {
      get { return _goldCost; }
      set { _goldCost = value; }
    }


    public string adventureEffect {
      get { return _adventureEffect; }
      set { _adventureEffect = value; }
    }

    public string attackedUserName {
      get { return _attackedUserName; }
      set { _attackedUserName = value; }
    }

    public int attackedUserLevel {
      get { return _attackedUserLevel; }
      set { _attackedUserLevel = value; }
    }

    public int attackedUserIcon {
      get { return _attackedUserIcon; }
      set { _attackedUserIcon = value; }
    }

    public string attackedAllianceNick {
      get { return _attackedAllianceNick; }
      set { _attackedAllianceNick = value; }
    }

    public string defenseUserName {
      get { return _defenseUserName; }
      set { _defenseUserName = value; }
    }

    public int defenseUserLevel {
      get { return _defenseUserLevel; }
      set { _defenseUserLevel = value; }
    }

    public int defenseUserIcon {
      get { return _defenseUserIcon; }
      set { _defenseUserIcon = value; }
    }

    public string defenseAllianceNick {
      get { return _defenseAllianceNick; }
      set { _defenseAllianceNick = value; }
    }

    public string attackWarriorDead {
      get { return _attackWarriorDead; }
      set { _attackWarriorDead = value; }
    }

    public bool leftWin {
      get { return _leftWin; }
      set { _leftWin = value; }
    }

    public string defenseWarriorDead {
      get { return _defenseWarriorDead; }
      set { _defenseWarriorDead = value; }
    }

    public float powerRankAttack {
      get { return _powerRankAttack; }
      set { _powerRankAttack = value; }
    }

    public float powerRankDefense {
      get { return _powerRankDefense; }
      set { _powerRankDefense = value; }
    }

    public int configVersionId {
      get { return _configVersionId; }
      set { _configVersionId = value; }
    }

    public string leftArmyData {
      get { return _leftArmyData; }
      set { _leftArmyData = value; }
    }

    public string manipulations {
      get { return _manipulations; }
      set { _manipulations = value; }
    }

    public int mode {
      get { return _mode; }
      set { _mode = value; }
    }

    public int randomSeed {
      get { return _randomSeed; }
      set { _randomSeed = value; }
    }

    public string rightArmyData {
      get { return _rightArmyData; }
      set { _rightArmyData = value; }
    }

    public int versionId {
      get { return _versionId; }
      set { _versionId = value; }
    }

    /// <summary>
    /// The list setters store the reference they are given, so a caller can replace the initial
    /// empty list with null or with a list it goes on modifying.
    /// </summary>
    public System.Collections.Generic.List<ReportReward> attackReports {
      get { return _attackReports; }
      set { _attackReports = value; }
    }

    public System.Collections.Generic.List<ReportReward> defenseReports {
      get { return _defenseReports; }
      set { _defenseReports = value; }
    }

    public System.Collections.Generic.List<ReportReward> failureRewardList {
      get { return _failureRewardList; }
      set { _failureRewardList = value; }
    }

    public string shipIds {
      get { return _shipIds; }
      set { _shipIds = value; }
    }

    public int shipmentLevel {
      get { return _shipmentLevel; }
      set { _shipmentLevel = value; }
    }

    public int loseEnergyValue {
      get { return _loseEnergyValue; }
      set { _loseEnergyValue = value; }
    }

    public int shipIdFromClient {
      get { return _shipIdFromClient; }
      set { _shipIdFromClient = value; }
    }

    /// <summary>
    /// Runs StringToIntList on fightInfo on every read, so each access repeats the parse; keep the
    /// result in a local variable when looping.
    /// </summary>
    public System.Collections.Generic.List<int> attackers {
      get { 
        return LittleEmpire2.Base.Util.SysUtil.StringToIntList (_fightInfo); 
      }
    }

    /// <summary>
    /// Parsed from killCountList on every read, so it always matches the current string value.
    /// </summary>
    public System.Collections.Generic.List<int> killCount {
      get {
        return LittleEmpire2.Base.Util.SysUtil.StringToIntList (_killCountList);
      }
    }

    /// <summary>
    /// Backed by the mojoCost string rather than a field of its own, so setting mojoCost changes
    /// what this returns.
    /// </summary>
    public System.Collections.Generic.List<int> backups {
      get {
        return LittleEmpire2.Base.Util.SysUtil.StringToIntList (_mojoCost);
      }
    }

    /// <summary>
    /// Backed by attackSupremeScore, so assigning that string changes this list on the next read.
    /// </summary>
    public System.Collections.Generic.List<int> slice {
      get {
        return LittleEmpire2.Base.Util.SysUtil.StringToIntList (_attackSupremeScore);
      }
    }

    /// <summary>
    /// Backed by extraShowInfo and parsed again on each access.
    /// </summary>
    public System.Collections.Generic.List<int> hpmp {
      get {
        return LittleEmpire2.Base.Util.SysUtil.StringToIntList (_extraShowInfo);
      }
    }

    public System.Collections.Generic.List<ReportReward> adventureWin {
      get { return _adventureWin; }
      set { _adventureWin = value; }
    }
    public System.Collections.Generic.List<ReportReward> adventureMajorWin {
      get { return _adventureMajorWin; }
      set { _adventureMajorWin = value; }
    }
    public System.Collections.Generic.List<ReportReward> adventureDraw {
      get { return _adventureDraw; }
      set { _adventureDraw = value; }
    }

    // This property is a computed property derived from other fields.
    public string playerFragmentName {
      get {
        // For attack and defence reports, the localized text for _localizationKey is formatted
        // with playerName as {0} and _banner as {1}. For example, a banner of 3 appears as "3"
        // wherever the template places {1}.
        if (Type == MailType.AttackReport || Type == MailType.DefenceReport) {
          return System.String.Format (
            App.Instance.TextMgr.GetMutiText (_localizationKey), playerName, _banner);
        }
        else if (Type == MailType.GrabWinReport || Type == MailType.GrabLostReport) {
          // Grab win and grab lost reports instead fill {1} with the localized name of the
          // artifact fragment config looked up by _gridId.
          return System.String.Format (
            App.Instance.TextMgr.GetMutiText (_localizationKey), playerName, 
            App.Instance.TextMgr.GetMutiText (App.Instance.configMgr.GetArtifactFragmentConf (_gridId).nameId));
        }
        else {
          // Every other mail type yields an empty string and does no lookup.
          return System.String.Empty;
        }
      }
    }

    /// <summary>
    /// VersionedLoader only calls this on objects it builds for version 1 or higher, so that path
    /// never reaches this v0 type.
    /// </summary>
    public void InitFromPreviousVersion (object previousVersionedObject) {
      // Overwrite this function when upgrading to a newer version.
    }

    /// <summary>
    /// Id 2 with isAttackingWin true gives "[ReportItem] id: 2, user name: &lt;name&gt;, win: yes".
    /// Only _isAttackingWin decides yes or no, whatever the mail type.
    /// </summary>
    override public string ToString () {
      string outputText = "[ReportItem] id: {0}, user name: {1}, win: {2}";
      return string.Format (outputText, 
        this.Id, this.playerName, ((_isAttackingWin) ? "yes" : "no" ));
    }
  } // class ReportItem
} // namespace v0
