/*
 * Renders one artifact row: icon, name, wearer, passive skill, attribute lines and absorb XP. It
 * also shows a right-hand button that either equips the artifact on a hero or opens the enhance
 * frame, depending on the artifact frame's SelectMode. Data arrives through PushData or
 * SetDataImpl. In absorb-selection lists, toggle changes add or remove the artifact id in a shared
 * EnhanceInputSelectionContainter. The toggle's checked state is never written at once;
 * DelaySetCheck sets one of two flags, the next Update applies it, and OnItemSelect ignores toggle
 * events while either flag is set.
 */
using UnityEngine;

using LittleEmpire2;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.ClientConf;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.GameLogic.UI;

public class ArtifactListItem : MonoBehaviour
{
	/// <summary>
	/// Quality at or above which selecting the artifact for absorption may ask for confirmation
	/// first.
	/// </summary>
	public const int HighQualityArtifact = 3;
	/// <summary>
	/// Slot index sent with the equip message.
	/// </summary>
	private const int ArtifactEquipPosition = 6;

	public UILabel NameLabel;
	public UILabel WearerLabel;
	public UILabel[] AttrNameLabels;
	public UILabel PassiveSkillLabel;
	public UILabel EXPLabel;
	public RichIconView IconView;
	public GameObject RightButtonObj;
	public UILabel RightButtonLabel;
	
	// when this ArtifactListItem is used in a select all model,
	// set this container to "SelectionContainer".
	public EnhanceInputSelectionContainter SelectionContainer;
	
	private ArtifactListItemData mData;
	private PBViewHeroArtifact mArtifact;
	
	/// <summary>
	/// Pending uncheck of the toggle, applied by the next Update.
	/// </summary>
	private bool mDelaySetVerify;
	/// <summary>
	/// Pending check of the toggle; starts true, so the first Update checks the toggle unless
	/// SetDataImpl has already changed the flags.
	/// </summary>
	private bool mInEquip = true;
	private bool mSizeMarked;
	private UIToggle mToggle;
	private bool mIsEnhance;
	
	private long mCurHeroID;

	void Awake(){
		mToggle = this.GetComponentInChildren<UIToggle> ();
	}	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// With no toggle child, nothing happens. An uncheck wins over a check, and each flag is
		// cleared right after it is applied, so each request is applied once.
		if(mToggle != null){
			if(mDelaySetVerify){
				mToggle.isChecked = false;
				mDelaySetVerify = false;
			}
			else if (mInEquip){
				mToggle.isChecked = true;
				mInEquip = false;
			}
		}
	}
	
	/// <summary>
	/// A wearer id of 0 means not worn and gives an empty string; otherwise the result is the
	/// wearer label, ": " and the hero's name.
	/// </summary>
	public static string GetWearerString(long wearerid)
	{
		if(wearerid == 0)
		{
			return string.Empty;
		}
		else
		{
			return App.Instance.TextMgr.GetMutiText ("text_349") + ": " + App.Instance.TextMgr.GetMutiText(App.Instance.configMgr.GetHeroConf(wearerid).nameId);
		}
	}
	
	/// <summary>
	/// Exactly one flag ends up set: true schedules a check, false an uncheck.
	/// </summary>
	private void DelaySetCheck(bool verify){
		mDelaySetVerify = !verify;
		mInEquip = verify;
	}
	
	public void PushData(object item){
		// Kept so OnItemSelect can write the selection state back into the shared data object; any
		// other type throws InvalidCastException.
		mData = (ArtifactListItemData)item;
		SetDataImpl(mData.Artifact, mData.InEquip, mData.CurHeroID);
	}
	
	public void SetDataImpl(PBViewHeroArtifact artifact, bool inequip, long curheroid)
	{
		mArtifact = artifact;
		IconView.IconSprite.SpriteKey = mArtifact.GetConfIconName();
		IconView.SetLevel(artifact.level);
		IconView.SetQuality(artifact.GetConfQuality());
		NameLabel.text = App.Instance.TextMgr.GetMutiText (mArtifact.GetConfNameID());
		NameLabel.effectColor = artifact.GetConfQualityColor();

		// Only rows with a right button read the mode; in equip mode the target hero comes from
		// the artifact frame.
		if(RightButtonLabel != null){
			LittleEmpire2.GameLogic.UI.LogicFrame.ArtifactFrame frame = (LittleEmpire2.GameLogic.UI.LogicFrame.ArtifactFrame)App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.Artifact);
			if(frame != null){
				mIsEnhance = frame.SelectMode;
				
				if(mIsEnhance){
					RightButtonLabel.text = App.Instance.TextMgr.GetMutiText("text_325");
				}
				else{
					mCurHeroID	= (long)frame.TargetHeroID;
					RightButtonLabel.text = App.Instance.TextMgr.GetMutiText("text_349");
				}
			}
		}
		
		// A nonzero hero id passed in overrides the frame's target hero; 0 keeps whichever was set
		// before.
		if(curheroid != 0){
			mCurHeroID = curheroid;
		}
		
		if(EXPLabel != null){
			EXPLabel.text = App.Instance.TextMgr.GetMutiText("extra_exp") + ": " + mArtifact.GetAbsorbTotalXP();
		}
		
		if(WearerLabel != null)
		{
			WearerLabel.text = GetWearerString(mArtifact.heroId);
		}
		
		int passive_gid = mArtifact.GetConfPassiveSkillGid();
		if(passive_gid != 0){
			PassiveSkillLabel.text = mArtifact.GetConfPassiveSkillTitleString();
		}
		else{
			PassiveSkillLabel.text = string.Empty;
		}

		var attrlist = mArtifact.GetConfArtifactAttr ();
		// Fills at most as many labels as both lists allow. Example: 4 labels and 2 attributes
		// fill labels 0 and 1, and the loop below clears 2 and 3. Attributes beyond the label
		// count are not shown.
		for(int i = 0; i < Mathf.Min(AttrNameLabels.Length, attrlist.Count); i++)
		{
			PBArtifactAttrConf attr = attrlist[i];
			string attr_name = AttributeNameMap.Instance.GetAttrString(attr.attrType);
			AttrNameLabels[i].text = attr_name;
			
			// Special check for empty attribute name
			if(string.IsNullOrEmpty(attr_name)){
				Logger.Log("Warning: empty attribute name. Type GID: " + attr.attrType);
			}
			
			// Final text is "name: extra"; an empty name still shows ": extra" after the warning.
			AttrNameLabels[i].text = AttributeNameMap.Instance.GetAttrString(attr.attrType) + ": " + attr.extra;
		}
		for(int i = attrlist.Count; i < AttrNameLabels.Length; i++)
		{
			AttrNameLabels[i].text =string.Empty;
		}

		// Sent to components on this object only; DontRequireReceiver avoids an error when none
		// handles it.
		gameObject.SendMessage("MarkAsChanged", SendMessageOptions.DontRequireReceiver);
		mSizeMarked = false;

		// The toggle is updated on the next frame, not here.
		DelaySetCheck(inequip);
	}
	
	public void OnRightBtn()
	{
		// Mode was captured in SetDataImpl, so a mode change in the frame takes effect only after
		// data is pushed again.
		if(mIsEnhance){
			OnEnhanceBtn();
		}
		else{
			OnWearBtn();
		}
	}
	
	public void OnWearBtn()
	{
		Logger.Log("Send PBEquipHeroMessage, ID: " + mArtifact.id + ", position: " + ArtifactEquipPosition + ", hero ID: " + mCurHeroID);
		LittleEmpire2.GameLogic.HttpMsgSender.Http_HeroManagemnet_Sender.SendPBEquipHeroMessage(mArtifact.id, ArtifactEquipPosition, mCurHeroID);
		// Both frames close right after the request is sent, without waiting for a reply.
		App.Instance.GUIFrameMgr.DeActive(GUIFrameID.Artifact, false);
		App.Instance.GUIFrameMgr.DeActive(GUIFrameID.HeroAttrDetail, false);
	}
	
	private void OnEnhanceBtn()
	{
		Logger.Log("Artifact w/ ID: " + mArtifact.gid + " is clicked.");
		// Highest-level artifacts only show a toast instead of opening the enhance frame.
		if(mArtifact != null && !mArtifact.IsHighestLevel()){
			App.Instance.GUIFrameMgr.Active(GUIFrameID.ArtifactEnhance);
			var frame = (LittleEmpire2.GameLogic.UI.LogicFrame.ArtifactEnhanceFrame)App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.ArtifactEnhance);
			frame.Artifact = mArtifact;
		}
		else{
			LittleEmpire2.GameLogic.UI.UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_209"));
		}
	}
	
	public void OnItemSelect(){	
		if(mArtifact != null){
			// Toggle events are ignored while a deferred set is flagged; Update clears the flag
			// only after it writes isChecked.
			if(!mInEquip && !mDelaySetVerify){
				if(SelectionContainer != null){
					if(UIToggle.current.isChecked){
						if(SelectionContainer.IsFull())
						{
							LittleEmpire2.GameLogic.UI.UICommon.ShowMessageBox(
								string.Format(App.Instance.TextMgr.GetMutiText("extra_error_artifact_absort_limit"), EnhanceInputSelectionContainter.SelectionLimit));
							
							// Schedules an uncheck so the toggle returns to off after the limit
							// message.
							DelaySetCheck(false);
						}
						else if (mArtifact.GetConfQuality() >= HighQualityArtifact && mSizeMarked){
							App.Instance.GUIFrameMgr.Active(GUIFrameID.CommonDialog);
							var frame = LittleEmpire2.GameLogic.UI.CommonDialogFrame.instance;
							frame.message = App.Instance.TextMgr.GetMutiText("text_328");
							frame.ShowCancelButton = true;
							// Yes adds the id, and no reverts the toggle; this path leaves
							// mData.InEquip unchanged.
							frame.OnDialogConfirm += (bool _yes) =>
							{
								if(_yes){
									SelectionContainer.AddSelectedID(mArtifact.id);
								}
								else{
									DelaySetCheck(false);
								}
							};
						}
						else{
							// Recorded in the shared data so pushing the same data again restores
							// the checked state.
							mData.InEquip = true;
							SelectionContainer.AddSelectedID(mArtifact.id);
						}
					}
					else{
						mData.InEquip = false;
						SelectionContainer.RemoveSelectedID(mArtifact.id);		
					}
				}
				else{
					Logger.LogWarning("Missing selection container binding to triggered artifact list item.");
				}
			}
		}
		else{
			Logger.LogWarning("Null artifact of artifact list item.");
		}
	}
	
	public void OnItemIconClick(){
		App.Instance.GUIFrameMgr.Active(GUIFrameID.ArtifactInfo);
		LittleEmpire2.GameLogic.UI.LogicFrame.ArtifactInfoFrame frame = (LittleEmpire2.GameLogic.UI.LogicFrame.ArtifactInfoFrame)App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.ArtifactInfo);
		frame.Artifact = mArtifact;
		frame.RichMode = false;
		frame.PreviewMode = false;
	}
	
	public class ArtifactListItemData
	{
		public PBViewHeroArtifact Artifact;
		public bool InEquip;
		public long CurHeroID;
		
		/// <summary>
		/// A hero id of 0 means SetDataImpl keeps the hero taken from the artifact frame.
		/// </summary>
		public static ArtifactListItemData Make(PBViewHeroArtifact art, bool in_equip, long cur_hero_id = 0)
		{
			return new ArtifactListItemData(){
				Artifact = art, InEquip = in_equip, CurHeroID = cur_hero_id
			};
		}
	}
}
