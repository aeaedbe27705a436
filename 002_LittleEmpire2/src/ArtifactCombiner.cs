/*
 * Lays out one fragment object per synthesis fragment in an artifact's config, evenly spaced on a
 * circle around the artifact icon, and counts how many of them the player owns. InitCombiner must
 * run first, because it fills the fragment list and both counts that CanSynthesis compares.
 * FragmentMoveToCenter recounts ownership from each fragment's MoveToCenter result and disables
 * the collider for the move time. Invoke then calls MoveComplete, which re-enables the collider
 * and opens the artifact info frame in preview mode, as a click does when that frame is not
 * already open.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Linq;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;

public class ArtifactCombiner : MonoBehaviour {

	public UISprite MainArtifact;
	public UILabel ArtifactName;
	public GameObject Fragment;
	public BoxCollider collider;

	/// <summary>
	/// Circle radius in local units; with the start angle at its default 0, the first fragment sits
	/// straight above the centre at (0, 150).
	/// </summary>
	private float m_moveRadius = 150.0f;
	/// <summary>
	/// Overwritten by InitCombiner with 360 divided by the fragment count.
	/// </summary>
	private float m_perAngle = 60.0f;
	private float m_startAngle;
	private int m_fragmentCount = 6;
	private int m_fragmentValidCount;
	private float m_PI = 3.14F;
	private float m_moveTime = 1f;
	
	private int m_currentValidCount;
	
	private int m_ArtifactGid;
	
	List<GameObject> m_fragmentlist = new List<GameObject>{};

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void InitCombiner(int artifactGid, List<PBViewArtifactFragment> allFragments)
	{
		m_ArtifactGid = artifactGid;
		Dictionary<int, PBViewArtifactFragment> dict = new Dictionary<int, PBViewArtifactFragment>();
		if(allFragments != null && allFragments.Count > 0)
		{
			// Owned fragments keyed by gid for lookup below; ToDictionary throws if two entries
			// share a gid, and an empty or null list leaves the dictionary empty.
			dict = allFragments.ToDictionary(frag => frag.gid);
		}
		
		PBArtifactConf artifactConf = App.Instance.configMgr.GetArtifactConf(artifactGid);
		MainArtifact.spriteName = artifactConf.icon;
		ArtifactName.text = App.Instance.TextMgr.GetMutiText(artifactConf.nameId);
		m_fragmentValidCount = artifactConf.synthesisFragments.Count;
		m_fragmentCount = m_fragmentValidCount;
		// Example: 6 configured fragments give 60 degrees, so fragment 1 lands near (130, 75).
		// With zero fragments the division yields infinity, but the loop below never runs.
		m_perAngle = 360.0f / m_fragmentCount;
		m_currentValidCount = 0;
		for(int i=0; i<m_fragmentValidCount; i++)
		{
			GameObject go = Instantiate(Fragment) as GameObject;
			go.name = "NewguideFragmentPiece"+i.ToString();
			go.SetActive(true);
			go.transform.parent	= transform;
			go.transform.localScale	= Vector3.one;
			go.transform.localPosition	= new Vector3(m_moveRadius * Mathf.Sin((m_startAngle + i * m_perAngle) * m_PI / 180), 
			                                     	m_moveRadius * Mathf.Cos((m_startAngle + i * m_perAngle) * m_PI / 180),
			                                     	0);
			LootFragmentItem frag = go.GetComponent<LootFragmentItem>();
			frag.m_index = i;
			int gid = artifactConf.synthesisFragments[i];
			// Owned fragments get their view data and are counted; unowned ones are drawn from the
			// bare gid.
			if(dict.ContainsKey(gid))
			{
				frag.RefreshFragment(dict[gid]);
				m_currentValidCount ++;
			}
			else
			{
				frag.RefreshFragment(gid);
			}
			m_fragmentlist.Add(go);
		}
	}
	
	public void FragmentMoveToCenter()
	{
		// Recounted from scratch, since ownership may have changed after InitCombiner.
		m_currentValidCount = 0;
		foreach(GameObject go in m_fragmentlist)
		{
			if(go.GetComponent<LootFragmentItem>().MoveToCenter(m_moveTime))
			{
				m_currentValidCount ++;
			}
		}
		
		collider.enabled = false;
		// Delayed by the same duration passed to MoveToCenter, so input stays blocked until the
		// move ends.
		Invoke("MoveComplete", m_moveTime);
	}
	
	public void RefreshFragmentsElements()
	{
		foreach(GameObject go in m_fragmentlist)
		{
			go.GetComponent<LootFragmentItem>().RefreshFragmentData();
		}
	}
	
	void MoveComplete()
	{
		collider.enabled = true;
		ShowArtifactInfo();
	}
	

	public bool CanSynthesis()
	{
		// True once every configured fragment is owned, and also true when the config lists none
		// (0 >= 0).
		return m_currentValidCount >= m_fragmentValidCount;
	}
	
	void SynthesisArtifact()
	{
		FragmentMoveToCenter();
	}
	
	void OnClick()
	{
		if(!App.Instance.GUIFrameMgr.IsActive(GUIFrameID.ArtifactInfo))
		{
			ShowArtifactInfo();
		}
	}
	
	void ShowArtifactInfo()
	{
		// Placeholder view artifact with zero level, xp and owner, used only to preview the
		// configured artifact.
		PBViewHeroArtifact artifact = new PBViewHeroArtifact();
		artifact.gid = m_ArtifactGid;
		artifact.heroId = 0;
		artifact.level = 0;
		artifact.userId = 0;
		artifact.xp = 0;
		App.Instance.GUIFrameMgr.Active(GUIFrameID.ArtifactInfo);
		ArtifactInfoFrame frame1 = (ArtifactInfoFrame)App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.ArtifactInfo);
		frame1.Artifact = artifact;
		frame1.TargetHeroID = 0;
		frame1.RichMode = false;
		frame1.PreviewMode = true;
	}
}
