using UnityEngine;

using System.Collections.Generic;
using System.Linq;
using System.Text;

using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using com.zenmera.highlordserver.proto.view;

using LittleEmpire2;

/// <summary>
/// Keeps the artifact ids chosen as absorb input for enhancement, capped at SelectionLimit, and
/// shows the selection count and the total XP it would give. List items call AddSelectedID and
/// RemoveSelectedID. Every change recomputes the XP sum by looking each id up first as an artifact
/// and then as equipment.
/// </summary>
public class EnhanceInputSelectionContainter : MonoBehaviour {
	public const int SelectionLimit = 6;
	
	public UILabel SelectedCountLabel;
	public UILabel GainExpLabel;
	
	private List<long> mSelectedArtifactIDs = new List<long>();
	private List<long> mSelectedArtifactGIDs = new List<long>();
	
	/// <summary>
	/// Returns the live list, so callers that change it bypass the limit and no refresh happens.
	/// </summary>
	public List<long> SelectedAttributeIDs{ get{ return mSelectedArtifactIDs; } }
	public List<long> SelectedAttributeGIDs { get{ return mSelectedArtifactGIDs; } }
	
	// Ids kept out of the selectable list (e.g. the artifact being enhanced).
	private List<long> mBlockIDs = new List<long>();
	public List<long> BlockIDs { get{ return mBlockIDs; } }
	
	// Use this for initialization
	void Start () {
		RefreshUI();
	}	

	public bool IsFull(){
		return mSelectedArtifactIDs.Count >= SelectionLimit;
	}
	
	public bool AddSelectedID(long item){
		// Returns false only when full; an id already present returns true without being added or
		// refreshing the labels.
		bool ret = !IsFull();
		if(ret && !mSelectedArtifactIDs.Contains(item)){
			mSelectedArtifactIDs.Add(item);
			RefreshUI();
		}
		
		return ret;
	}
	
	public void RemoveSelectedID(long item){
		// Removing an id that is not present still refreshes the labels.
		mSelectedArtifactIDs.Remove(item);
		RefreshUI();
	}
	
	public void RemoveAllSelectedID(){
		mSelectedArtifactIDs.Clear();
		RefreshUI();
	}
	
	/// <summary>
	/// An artifact gives its total absorb XP. Equipment gives its config absorbFactor, truncated to
	/// int, only when an enhance config exists for its type, quality and level. An unknown id gives
	/// 0.
	/// </summary>
	private static int QueryItemAbsorbXP(long id)
	{
		int ret_xp = 0;
		DataSysUser su = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
		PBViewHeroArtifact artifact = su.GetArtifactByID(id);
		if(artifact != null)
		{
			ret_xp = artifact.GetAbsorbTotalXP();
		}
		else
		{
			DataSysItem ditem = (DataSysItem)App.Instance.DataSysMgr.GetDataSys(DataSysID.Item);
			PBViewEquip equip = ditem.GetEquip(id);
			if(equip != null)
			{
				var conf = App.Instance.configMgr.GetEquipConf(equip.gid);
				var level_conf = App.Instance.configMgr.GetEquipEnhanceConf(conf.type, equip.GetConfQuality(), equip.level);
				if(level_conf != null)
				{
					ret_xp += (int)conf.absorbFactor;
				}
			}
		}
		
		return ret_xp;
	}
	
	private void RefreshUI(){
		if(SelectedCountLabel != null){
			SelectedCountLabel.text = string.Format(App.Instance.TextMgr.GetMutiText("extra_artifact_selected_absorb"), mSelectedArtifactIDs.Count);
		}
		
		if(GainExpLabel != null){
			// Each refresh repeats the data lookups for every selected id, at most SelectionLimit
			// of them.
			GainExpLabel.text = App.Instance.TextMgr.GetMutiText("text_335") + ": " + mSelectedArtifactIDs.Sum(a=>QueryItemAbsorbXP(a));
		}
	}

	public override string ToString (){
		StringBuilder sb = new StringBuilder("EnhanceInputSelectionContainter: ");
		// Each id is followed by a space, including the last.
		this.SelectedAttributeIDs.ForEach(a=>sb.Append(a + " "));
		return sb.ToString ();
	}
}
