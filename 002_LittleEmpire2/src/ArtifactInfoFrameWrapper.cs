/*
 * Shows one hero artifact in an info panel and routes its buttons to the wear, enhance or unequip
 * flows. SetData only stores the artifact and raises bNeedsRefresh. Update then calls RefreshUI,
 * which fills the icon, title, wearer, attributes and compose bonus list, and clears the flag.
 * Start hooks OnDataChange to the user data system's ArtifactChange event, which re-reads the
 * artifact while the panel is active, and OnDestroy unhooks it. richMode_, set through
 * SetRichMode, decides whether the middle button unequips from targetHeroID or opens enhancement.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.FrameAssistantScript.Artifact;
using LittleEmpire2.GameLogic.HttpMsgSender;

using LittleEmpire2.UnityEx;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2;

public class ArtifactInfoFrameWrapper : MonoBehaviour
{
	/// <summary>
	/// wireable
	/// </summary>
	public UILabel TitleLabel;
	
	/// <summary>
	/// wireable
	/// </summary>
	public UILabel WearerLabel;
	
	/// <summary>
	/// wireable
	/// </summary>
	public UILabel[] EffectLabels;
	
	/// <summary>
	/// wireable
	/// </summary>
	public UISprite[] EffectIcons;
	
	/// <summary>
	/// wireable
	/// </summary>
	public UILabel PassiveDescLabel;
	
	/// <summary>
	/// wireable
	/// </summary>
	public UILabel InfoLabel;

	/// <summary>
	/// wireable
	/// </summary>
	public UILabel ComposeEffectLabel;
	
	/// <summary>
	/// wireable
	/// </summary>
	public UILabel NoComposeEffectLabel;

	/// <summary>
	/// wireable
	/// </summary>
	public GameObject LeftRightButtonObjs;
	
	/// <summary>
	/// wireable
	/// </summary>
	public UIButton MiddleButton;
	
	/// <summary>
	/// wireable
	/// </summary>
	public UIButton RightButton;

	/// <summary>
	/// wireable
	/// </summary>
	public UILabel MiddleButtonLabel;
	
	/// <summary>
	/// wireable
	/// </summary>
	public UILabel RightButtonLabel;
	
	/// <summary>
	/// wireable
	/// </summary>
	public RichIconView IconView;
	
	/// <summary>
	/// wireable
	/// </summary>
	public UIGrid ComposeGrid;
	
	/// <summary>
	/// wireable
	/// </summary>
	public ArtifactComposeEffectItem EffectItem;

	/// <summary>
	/// Artifact currently shown; when it is null, RefreshUI leaves every widget as it was.
	/// </summary>
	private PBViewHeroArtifact data_;
	/// <summary>
	/// Set by SetData and cleared by RefreshUI, so several SetData calls within one frame cost a
	/// single redraw on the next Update.
	/// </summary>
	private bool bNeedsRefresh = false;
	private bool richMode_ = false;

	/// <summary>
	/// Hero the panel acts on in rich mode; 0 means none, which makes OnDataChange fall back to
	/// data_.id and OnUnloadButton only log.
	/// </summary>
	private long targetHeroID = 0;

	private DataSysUser dataSysUser;


	// Use this for initialization
	void Start()
	{
		RightButtonLabel.text = App.Instance.TextMgr.GetMutiText("text_325");

		// 数据更新
		dataSysUser = (DataSysUser)App.Instance.DataSysMgr.GetDataSys( DataSysID.User);
		// The same dataSysUser is kept so OnDestroy can detach this handler; if Start never ran,
		// it stays null and OnDestroy skips the detach.
		dataSysUser.ArtifactChange += OnDataChange;
	}

	void OnDestroy()
	{
		if (dataSysUser != null)
		{
			dataSysUser.ArtifactChange -= OnDataChange;
		}
	}

	// Update is called once per frame
	void Update()
	{
		if (bNeedsRefresh)
		{
			RefreshUI();
		}
	}

	private void OnDataChange(DataSysUser dataManager)
	{
		// Changes that arrive while the panel is inactive are ignored; the shown artifact is only
		// re-read on events received while it is active.
		if (gameObject.activeInHierarchy)
		{
			if (richMode_ && targetHeroID != 0)
			{
				// Update the artifact info if it's rich mode
				DataSysWarrior warriorDatasys = (DataSysWarrior)App.Instance.DataSysMgr.GetDataSys( DataSysID.Warrior);
				PBViewHero targetHero = warriorDatasys.GetHero(targetHeroID);
				// Looks up by the hero's current artifactId rather than data_.id, so if the hero
				// now wears a different artifact the panel follows it; a hero with artifactId 0
				// leaves data_ unchanged.
				if (targetHero != null && targetHero.artifactId != 0)
				{
					PBViewHeroArtifact currentArtifact = dataManager.GetArtifactByID(targetHero.artifactId);
					SetData(currentArtifact);
				}
			}
			else
			{
				if (data_ != null)
				{
					// sync data
					PBViewHeroArtifact currentArtifact = dataManager.GetArtifactByID(data_.id);
					// If the lookup yields null, data_ becomes null and the next RefreshUI leaves
					// the widgets as they were.
					SetData(currentArtifact);
				}
			}

			// Re-applies the current mode, which also re-enables both buttons.
			SetRichMode(richMode_);
		}
	}

	public void SetRichMode(bool rich)
	{
		richMode_ = rich;
		// Both buttons are re-enabled on every call; the modes differ only in the side buttons and
		// the middle label.
		MiddleButton.isEnabled = RightButton.isEnabled = true;

		// In rich mode the middle button shows text_216 and OnMiddleButton unequips; otherwise it
		// shows text_325 and opens enhancement.
		if (rich)
		{
			LeftRightButtonObjs.SetActive(true);

			MiddleButton.gameObject.SetActive(true); 
			MiddleButtonLabel.text = App.Instance.TextMgr.GetMutiText("text_216");
		}
		else
		{
			LeftRightButtonObjs.SetActive(false);

			MiddleButton.gameObject.SetActive(true);
			MiddleButtonLabel.text = App.Instance.TextMgr.GetMutiText("text_325");
		}
	}

	/// <summary>
	/// 让Frame从预览模式进入
	/// </summary>
	/// <param name="bPreview"></param>
	public void SetPreview(bool bPreview)
	{
		// False does nothing here, so leaving preview needs a later SetRichMode call to show the
		// buttons again.
		if (bPreview)
		{
			LeftRightButtonObjs.SetActive(false);
			MiddleButton.gameObject.SetActive(false);
		}
	}

	private void SetEnhanceButtonStatusPerLevel(UIButton battleButton)
	{
		// Reads data_ without a null check, so SetData must have been given a non-null artifact
		// first.
		battleButton.isEnabled = !this.data_.IsHighestLevel();
	}

	// data change
	public void RefreshUI()
	{
		if (data_ != null)
		{
			IconView.IconSprite.spriteName = this.data_.GetConfIconName();
			IconView.SetLevel(this.data_.level);
			IconView.SetQuality(this.data_.GetConfQuality());
			
			TitleLabel.text = App.Instance.TextMgr.GetMutiText(this.data_.GetConfNameID());
			TitleLabel.color = this.data_.GetConfQualityColor();

			// heroId 0 means no hero wears the artifact, so the wearer line is hidden.
			if (data_.heroId != 0)
			{
				WearerLabel.gameObject.SetActive(true);
				WearerLabel.text = ArtifactListItem.GetWearerString(data_.heroId);
			}
			else
			{
				WearerLabel.gameObject.SetActive(false);
			}
			 	
			// 当前圣器属性
			PassiveDescLabel.text = this.data_.GetConfPassiveSkillTitleString() + "\n" + this.data_.GetConfPassiveSkillInfoString();

			InfoLabel.text = App.Instance.TextMgr.GetMutiText(this.data_.GetConfInfo());
			
			List<PBArtifactAttrConf> attrList = this.data_.GetConfArtifactAttr();
			// Fills at most EffectLabels.Length rows. EffectIcons is indexed with the same i, so
			// it needs at least as many entries as there are filled labels. Example: with 3 labels
			// and 2 attributes, rows 0 and 1 are filled and the next loop hides row 2.
			for (int i = 0; i < UnityEngine.Mathf.Min(EffectLabels.Length, attrList.Count); i++)
			{
				PBArtifactAttrConf attr = attrList[i];

				PBAttributeConf attrConf = App.Instance.configMgr.GetAttributeConf(attr.attrType);

				string nameString = App.Instance.TextMgr.GetMutiText(attrConf.nameId);

				EffectLabels[i].text = nameString;
				string tmp = nameString;
				EffectLabels[i].gameObject.SetActive(true);
				EffectLabels[i].text = tmp + ": " + attr.extra;

				EffectIcons[i].spriteName = attrConf.icon;
			}

			// Starts at attrList.Count, so nothing is hidden when the artifact has as many
			// attributes as there are labels, or more.
			for (int i = attrList.Count; i < EffectLabels.Length; i++)
			{
				EffectLabels[i].text = string.Empty;
				EffectLabels[i].gameObject.SetActive(false);
			}

			// 合成加成
			ComposeGrid.gameObject.RemoveAllChildren();
			// Old bonus rows were removed just above, so repeated refreshes do not stack rows;
			// each config for this artifact's gid gets one clone of EffectItem.
			List<PBHeroArtifactConf> list = App.Instance.configMgr.QueryHeroArtifactConfByArtifact(data_.gid);
			if (list.Count > 0)
			{
				foreach (PBHeroArtifactConf conf in list)
				{
					GameObject item = Instantiate(EffectItem.gameObject) as GameObject;
					item.SetActive(true);
					item.transform.parent = ComposeGrid.transform;
					item.transform.ResetLocalTRS();

					ArtifactComposeEffectItem wrapper = item.GetComponent<ArtifactComposeEffectItem>();
					wrapper.SetData(conf);
				}
				
				ComposeEffectLabel.gameObject.SetActive(true);
				NoComposeEffectLabel.gameObject.SetActive(false);

				// With bonuses present, the scroll view and every collider under the panel are
				// switched on; the else branch switches them off for an empty list.
				ComposeGrid.transform.parent.GetComponent<UIScrollView>().enabled = true;
				UIPanel panel = ComposeGrid.transform.parent.GetComponent<UIPanel>();
				foreach (var collider in panel.GetComponentsInChildren<Collider>())
				{
					collider.enabled = true;
				}
			}
			else
			{
				ComposeEffectLabel.gameObject.SetActive(false);

				NoComposeEffectLabel.gameObject.SetActive(true);

				ComposeGrid.transform.parent.GetComponent<UIScrollView>().enabled = false;
				UIPanel panel = ComposeGrid.transform.parent.GetComponent<UIPanel>();
				foreach (var collider in panel.GetComponentsInChildren<Collider>())
				{
					collider.enabled = false;
				}
			}

			// The grid repositions on its next update and the scroll view is reset to its start.
			ComposeGrid.repositionNow = true;
			ComposeGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		}
		
		// Cleared even when data_ is null, so Update stops calling RefreshUI.
		bNeedsRefresh = false;
	}

	public void SetData(PBViewHeroArtifact info)
	{
		data_ = info;
		bNeedsRefresh = true;
	}

	public void SetTargetHeroID(long heroID)
	{
		targetHeroID = heroID;
	}

	public void OnChangeButton()
	{
		// Swapping needs a second artifact to choose from; with one or none, a toast is shown
		// instead.
		if (dataSysUser.user.artifacts.Count > 1)
		{
			// 换圣器圣器框
			ArtifactWearFrame frame = (ArtifactWearFrame)App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.ArtifactWear);
			// The hero ID is handed to the wear frame before it is activated, so the frame works
			// for that hero.
			frame.TargetHeroID = targetHeroID;
                
			// 当前圣器框
			App.Instance.GUIFrameMgr.Active(GUIFrameID.ArtifactWear);
		}
		else 
		{
			UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_428"));
		}
	}

	public void OnMiddleButton()
	{
		if (richMode_)
		{
			OnUnloadButton();
		}
		else
		{
			OnEnhanceButton();
		}
	}

	public void OnEnhanceButton() 
	{
		// A null or max-level artifact only gets a toast, and the enhance frame is not opened.
		if (data_ == null || data_.IsHighestLevel())
		{
			UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("text_209"));
			return;
		}

		App.Instance.GUIFrameMgr.Active(GUIFrameID.ArtifactEnhance);
		// The enhance frame is activated first, then fetched and given data_, and after that this
		// Artifact frame is hidden.
		ArtifactEnhanceFrame enhanceframe = (ArtifactEnhanceFrame)App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.ArtifactEnhance);
		enhanceframe.Artifact = data_;
		App.Instance.GUIFrameMgr.DeActive(GUIFrameID.Artifact, false);
	}

	private void OnUnloadButton()
	{
		if (targetHeroID != 0)
		{
			Logger.Log("Unloading artifact from hero: " + targetHeroID);
			
			// Sends the unequip request for targetHeroID and closes the Artifact frame straight
			// away, without waiting in this method for a reply.
			Http_HeroManagemnet_Sender.SendPBUnEquipHeroMessage(HeroInstructionType.STRENGTHEN_AND_EVOLVE, targetHeroID);
			App.Instance.GUIFrameMgr.DeActive(GUIFrameID.Artifact, false);
		}
		else
		{
			Logger.Log("Warning: No valid target hero ID specified to unload artifact.");
		}
	}
}
