/*
 * Drives the equipment upgrade screen: it fills one of four tabbed equipment lists from the item
 * data system, tracks which equipment is selected, and shows a rotating smithy model behind the
 * upgrade panel. BuildOrShowTargetTable builds only the tab whose toggle is on, and BuildTable can
 * preselect the item named by EquipUpgradeFrame.instance.equipId. Choosing an item hands it to
 * upgradeController, then fades the panel in while the model shrinks and moves up. The model is
 * cloned from a scene building when one exists; otherwise three assets load asynchronously and
 * ResReadyNotify builds it once all have arrived. Server replies refresh matching list entries and
 * replay the particle effect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.zenmera.highlordserver.proto.view;
using UnityEngine;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.Base.InfiniteList;

/// <summary>
/// Expects every public reference to be assigned, because none of them is checked for null except
/// smithyClone.
/// </summary>
public class EquipUpgradeFrameWrapper : MonoBehaviour {

    public GameObject AllGrid;
    public GameObject WeaponGrid;
    public GameObject ArmorGrid;
    public GameObject DecorationGrid;

    public InfiniteListPopulator AllListPopulator;
    public InfiniteListPopulator WeaponListPopulator;
    public InfiniteListPopulator ArmorListPopulator;
    public InfiniteListPopulator DecorationListPopulator;

    public UIToggle AllToggle; 
    public UIToggle WeaponToggle;
    public UIToggle ArmorToggle;
    public UIToggle DecorationToggle;
	
	public GameObject NoticeLabel;
	
	public Camera modelCamera;
	public Camera uiCamera;

    enum ETable
    { 
        weapon,
        helmet,
        armor,
        decoration,
    }
    private long selectedItemId = 0;
	
	public GameObject TemplateItem;
	
	// building
	public GameObject smithyClone;
	/// <summary>
	/// Model position with the upgrade panel fully shown, reached by OnUpgradeUIFadeUpdate at k =
	/// 1.
	/// </summary>
	private Vector3 srcPos = new Vector3(-5.853711f, 0.6948242f, 26.04648f);
	/// <summary>
	/// Resting model position with no equipment chosen, set on load and on every OnEnable.
	/// </summary>
	private Vector3 tgtPos = new Vector3( -5.853711f, -1.169922f, 26.04648f);
	private Vector3 srcScale = new Vector3( 1.2f, 1.2f, 1.2f);
	
	/// <summary>
	/// Extra factor in OnScaleUpdate; BuildTable sets it to 0.85 for one second after a
	/// preselection.
	/// </summary>
	float scaleRatio = 1f;
	/// <summary>
	/// Set by a preselection in BuildTable; RealHideFunction then turns the All toggle on and
	/// clears the flag.
	/// </summary>
	bool isHelmet = false;
	
	// upgrade
	public EquipUpgradeController upgradeController;
	public GameObject effect;
	private ParticleSystem[] particles;
	
	/// <summary>
	/// Stops every particle system so the effect plays only when PlayEffect is called.
	/// </summary>
	void Start()
	{
		particles = effect.GetComponentsInChildren<ParticleSystem>();
		for(int i = 0; i < particles.Length; ++i)
		{
			particles[i].Stop();
		}
		
		LoadBuildingModel();
	}
	
	/// <summary>
	/// Resets the screen on each show: no equipment, notice visible, panel transparent, model at
	/// rest. The model scale here is Vector3.one, while loading uses srcScale.
	/// </summary>
	void OnEnable()
	{
		upgradeController.SetEquip(null);
		
		NoticeLabel.SetActive(true);
		
		if( smithyClone != null )
		{
			smithyClone.transform.localPosition = tgtPos;
			smithyClone.transform.localScale = Vector3.one;
		}
		
		upgradeController.GetComponent<UIPanel>().alpha = 0;
		
		selectedItemId = 0;
	}
	
	void OnDisable()
	{
		selectedItemId = 0;
        EquipItem.currentEquipId = 0;
	}
	
    public void EnableAllTable()
    {
        AllGrid.transform.parent.gameObject.SetActive(true);
        WeaponGrid.transform.parent.gameObject.SetActive(true);
        ArmorGrid.transform.parent.gameObject.SetActive(true);
        DecorationGrid.transform.parent.gameObject.SetActive(true);
    }
    /// <summary>
    /// Searches all four grids, not just the visible one, and rebuilds each entry whose equipment
    /// id matches. Entries without etm are skipped.
    /// </summary>
    public void UpdateItem(PBViewEquip item)
    {
        List<EquipItem> items = new List<EquipItem>();
        items.AddRange(AllGrid.GetAllComponentsInChildren<EquipItem>());
        items.AddRange(WeaponGrid.GetAllComponentsInChildren<EquipItem>());
        items.AddRange(ArmorGrid.GetAllComponentsInChildren<EquipItem>());
        items.AddRange(DecorationGrid.GetAllComponentsInChildren<EquipItem>());

        foreach (EquipItem itemUI in items)
        {
            if (itemUI.etm != null)
            {
                if (itemUI.etm.Equip != null)
                {
                    if (itemUI.etm.Equip.id == item.id)
                    {
                        itemUI.UpdateItem(new UIGameItem(item, 0));
                    }
                }
            }
            else
            {
                continue;
            }
        }
    }
    /// <summary>
    /// Rebuilds the bag list first so that the lists are current. Helmets and armor share the Armor
    /// tab. If several toggles are on, the first in All, Weapon, Armor, Decoration order wins; if
    /// none is on, nothing is built.
    /// </summary>
    public void BuildOrShowTargetTable()
    {
        DataSysItem itemDSys = (DataSysItem)(App.Instance.DataSysMgr.GetDataSys(DataSysID.Item));
        itemDSys.ReBuildBagList();
         
        List<UIGameItem> ArmorItem = new List<UIGameItem>();
        ArmorItem.AddRange(itemDSys.GetHelmetList());
        ArmorItem.AddRange(itemDSys.GetArmorList());

        if (AllToggle.Value )
        {
            BuildTable(itemDSys.GetEquipList(), AllGrid, AllListPopulator);
        }
        else if (WeaponToggle.Value)
        {
            BuildTable(itemDSys.GetWeaponList(), WeaponGrid, WeaponListPopulator);
        }
        else if (ArmorToggle.Value)
        {
            BuildTable(ArmorItem, ArmorGrid, ArmorListPopulator);
        }
        else if (DecorationToggle.Value)
        {
            BuildTable(itemDSys.GetDecorationList(), DecorationGrid, DecorationListPopulator);
        }
    }
    public void InitAllTables()
    {
        BuildOrShowTargetTable();
    }
	
	/// <summary>
	/// Runs 0.1 s after HideOtherTable. For each toggle that is off, it deactivates the first
	/// object that toggle activates.
	/// </summary>
	void RealHideFunction()
	{
		if(isHelmet)
		{
			AllToggle.Value = true;
			isHelmet = false;
		}
		
		if(!AllToggle.Value)
		{
			AllToggle.GetComponent<UIToggledObjects>().activate[0].SetActive(false);
		}
        if (!WeaponToggle.Value)
        {
            WeaponToggle.GetComponent<UIToggledObjects>().activate[0].SetActive(false);
        }
        if (!ArmorToggle.Value)
        {
            ArmorToggle.GetComponent<UIToggledObjects>().activate[0].SetActive(false);
        }
        if (!DecorationToggle.Value)
        {
            DecorationToggle.GetComponent<UIToggledObjects>().activate[0].SetActive(false);
        }	
	}
	
	void HideOtherTable()
	{
		Invoke("RealHideFunction", 0.1f);
	}
	
	/// <summary>
	/// Sorts in descending order: higher heroId first, then higher Quality, then higher level.
	/// Example: a.heroId 0 against b.heroId 5 returns 1, so a is placed after b. It returns 0 only
	/// when all three values are equal.
	/// </summary>
	int DefaultComparator(UIGameItem a, UIGameItem b)
	{
        if (a.Quality == b.Quality && a.Equip.level == b.Equip.level
            && a.Equip.heroId == b.Equip.heroId)
            return 0;
        return a.Equip.heroId < b.Equip.heroId
            || (a.Equip.heroId == b.Equip.heroId && a.Quality < b.Quality)
            || (a.Equip.heroId == b.Equip.heroId && a.Quality == b.Quality && a.Equip.level < b.Equip.level)
            ? 1 : -1;
	}
	
	/// <summary>
	/// Fills one list from itemList, which is sorted in place. If EquipUpgradeFrame.instance.equipId
	/// names an item in the list, the list scrolls to that item and it is selected.
	/// </summary>
	void BuildTable(List<UIGameItem> itemList, GameObject gridObject, InfiniteListPopulator ilp)
	{		
        itemList.Sort(DefaultComparator);
        ArrayList itemArrayList = new ArrayList();
        UIGameItem selectedItem = null;
        int index = 0;
        // When several items match equipId, the last match supplies index. With no match, index
        // stays 0.
        for (int i = 0; i < itemList.Count; i++)
        {
            itemArrayList.Add(itemList[i]);
            if (EquipUpgradeFrame.instance.equipId != 0 && itemList[i].Equip.id == EquipUpgradeFrame.instance.equipId)
            {
                selectedItem = itemList[i];
                index = i;
            }
        }
        ilp.InitTableView(itemArrayList,null,index);

		// With fewer than four items, scrolling is turned off and the scroll view is moved back to
		// its origin, so a short list cannot be dragged away.
		if(itemList.Count < 4)
		{
			gridObject.transform.parent.GetComponent<UIScrollView>().enabled = false;
			gridObject.transform.parent.transform.localPosition = Vector3.zero;
		}else{
			gridObject.transform.parent.GetComponent<UIScrollView>().enabled = true;
		}

        // A preselected item is shown straight away, and the model is shrunk by 0.85 for one
        // second.
        if (selectedItem != null)
        {
            isHelmet = true;
            ChooseEquip(selectedItem);
            scaleRatio = 0.85f;
            Invoke("ClearScaleParam", 1f);
        }

        // Clears the request, so later rebuilds of this or another tab do not select the same item
        // again.
        EquipUpgradeFrame.instance.equipId = 0;
	}
	
	/// <summary>
	/// Destroys every child of the grid, but not the grid itself, and then resets the scroll view
	/// position.
	/// </summary>
	void ClearTableContent(GameObject gridGameObject)
	{
		Transform[] allTransform = gridGameObject.GetComponentsInChildren<Transform>();
		foreach(var one in allTransform)
		{
			if(one.gameObject == gridGameObject) continue;
			UnityEngine.Object.Destroy(one.gameObject);
		}
		
		gridGameObject.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}
	
	/// <summary>
	/// Clears the static current-equipment id before closing the frame.
	/// </summary>
	public void CloseUI()
	{
        EquipItem.currentEquipId = 0;
		App.Instance.GUIFrameMgr.DeActive( GUIFrameID.EquipUpgrade,false );	
	}
	
	
	public void LoadBuildingModel()
	{
		// If a building of this type exists in the scene, its display object is cloned and the
		// effect for its current level is attached. Otherwise the level-0 model, texture and
		// lightmap are requested from the resource manager.
		LogicObj smithy = App.Instance.LogicSceneMgr.GetFirstBuildingByType( 10000005 );
		if( smithy != null )
		{
			SampleBuildingDataComp comp = smithy.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
			smithyClone = Instantiate(smithy.DisplayObject, Vector3.zero, Quaternion.Euler(new Vector3(346.0605f, 16.60369f, 346.871f))) as GameObject;
			smithyClone.transform.parent = modelCamera.transform;
			smithyClone.transform.localPosition = tgtPos;
			smithyClone.transform.localScale = srcScale;
			
			PBBuildingUpgradeConf pbConf = App.Instance.configMgr.GetBuildingUpgradeConf( comp.id, comp.mLevel );
			GameObject effectone = Instantiate(Resources.Load("building/" + pbConf.effect)) as GameObject;
			effectone.transform.parent = smithyClone.transform;
			effectone.transform.localPosition = Vector3.zero;
			effectone.transform.localRotation = Quaternion.Euler(Vector3.zero);
			
			GUIShowAnim gas = uiCamera.GetComponent<GUIShowAnim>();
			// Subscribes to the UI camera's scale animation so that OnScaleUpdate keeps the
			// model's size in step with it.
			gas.ScaleUpdateCallback += new GUIShowAnim.ScaleUpdateHandler(OnScaleUpdate);
		}
		else
		{
			string model = App.Instance.configMgr.GetBuildingUpgradeConf(10000005,0).model;
			string tex = App.Instance.configMgr.GetBuildingUpgradeConf(10000005,0).texture;
			string light_tex = tex + "_lm";

			// The three requests can complete in any order. Each callback sets its own flag, and
			// only the last one to arrive builds the model.
			App.Instance.ResMgr.GetAsset(model + ".prefab", model+".prefab", new ResListener(OnLoadMeshPrefab, string.Empty));
			App.Instance.ResMgr.GetAsset(tex + ".png", tex+"_tex", new ResListener(OnLoadTexture, string.Empty));
			App.Instance.ResMgr.GetAsset(light_tex + ".png", tex+"_tex", new ResListener(OnLoadlmTexture, string.Empty));
			
		}
	}
	
	void ClearScaleParam()
	{
		scaleRatio = 1f;
	}
	
	/// <summary>
	/// Scales the model inversely to the animation factor. Example: k = 1 with scaleRatio 0.85
	/// gives 1.2 × 0.85 = 1.02 on each axis.
	/// </summary>
	public void OnScaleUpdate( float k )
	{
		if( smithyClone != null )
		{
			smithyClone.transform.localScale = srcScale / k * scaleRatio;
		}
		
	}

    /// <summary>
    /// Used by the BuildTable preselection. Unlike the EquipItem overload, it neither records
    /// selectedItemId nor sends a request.
    /// </summary>
    public void ChooseEquip(UIGameItem item)
    {
        upgradeController.SetEquip(item.Equip);
        // The fade-in starts only on the first choice. Once NoticeLabel is hidden, later choices
        // just swap the equipment.
        if (NoticeLabel.activeSelf)
            ShowUpradeUI();
    }
	public void ChooseEquip(EquipItem item)
	{
        selectedItemId = item.etm.Equip.id;
		
		RefreshSelected();

        // The enhance request for the previous equipment is sent before the controller is switched
        // to the new one.
        if (EquipUpgradeFrame.instance.curEquip != item.etm.Equip && EquipUpgradeFrame.instance.isNeedSendRequest)
        {
            EquipUpgradeFrame.instance.SendEquipEnhanceRequest();
        }

		upgradeController.SetEquip(item.etm.Equip);
		if(NoticeLabel.activeSelf)
			ShowUpradeUI();
	}

    /// <summary>
    /// Sends SelectEquip with the chosen id to every entry of the visible tab only, so each entry
    /// can mark or unmark itself.
    /// </summary>
    public void RefreshSelected()
    {
        if (AllToggle.Value)
        {
            AllGrid.BroadcastMessage("SelectEquip", selectedItemId);
        }
        else if (WeaponToggle.Value)
        {
            WeaponGrid.BroadcastMessage("SelectEquip", selectedItemId);
        }
        else if (ArmorToggle.Value)
        {
            ArmorGrid.BroadcastMessage("SelectEquip", selectedItemId);
        }
        else if (DecorationToggle.Value)
        {
            DecorationGrid.BroadcastMessage("SelectEquip", selectedItemId);
        }
    }
	
	public void OnUpgradeFromServer(PBViewEquip msgBack)
	{
        DataSysItem itemDSys = (DataSysItem)(App.Instance.DataSysMgr.GetDataSys(DataSysID.Item));
        UpdateItem(itemDSys.GetEquip(msgBack.id));
	}
	
	/// <summary>
	/// The toast shows msgBack.level + 1. For example, a reply with level 4 shows 5.
	/// </summary>
	public void OnUpgradeSuccess(PBViewEquip msgBack)
	{
        DataSysItem itemDSys = (DataSysItem)(App.Instance.DataSysMgr.GetDataSys(DataSysID.Item));
        UpdateItem(itemDSys.GetEquip(msgBack.id));
		
		upgradeController.RefreshTotal(msgBack);
		
        UICommon.ShowToast(string.Format(App.Instance.TextMgr.GetMutiText("text_874"),msgBack.level+1));
        PlayEffect();
	}
	
	public void ShowUpradeUI()
	{
		NoticeLabel.SetActive(false);
		// Tweens k from 0 to 1 over 0.2 s after a 0.02 s delay, and calls OnUpgradeUIFadeUpdate
		// with each value.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", 1, "onupdate", "OnUpgradeUIFadeUpdate", "time", 0.2, "delay", 0.02f));
	}
	
	/// <summary>
	/// Fades the panel in, shrinks the model from 1.2 to 1.02 (a 15% reduction at k = 1), and moves
	/// it linearly from tgtPos to srcPos.
	/// </summary>
	public void OnUpgradeUIFadeUpdate( float k )
	{
		upgradeController.GetComponent<UIPanel>().alpha = k;
		if( null != smithyClone )
		{
			smithyClone.transform.localScale = srcScale * (1 - 0.15f * k);
			smithyClone.transform.localPosition = (srcPos - tgtPos) * k + tgtPos;
		}
	}
	
	public void PlayEffect()
	{
		for(int i = 0; i < particles.Length; ++i)
		{
			// Simulating to time zero resets each system, so Play restarts the effect from the
			// beginning even if it is still running.
			particles[i].Simulate(0f);
			particles[i].Play();
		}
	}
	
	/////////////////////
	// Model loading
	/////////////////////
	
	bool meshLoad = false;
	bool texLoad = false;
	bool lightLoad = false;
	
	UnityEngine.Object meshItem;
	UnityEngine.Object texItem;
	UnityEngine.Object lightItem;
	
	/// <summary>
	/// The fallback path to building the model. It does nothing until all three assets have
	/// arrived.
	/// </summary>
	void ResReadyNotify()
	{
		if( meshLoad && texLoad && lightLoad)
		{
			smithyClone = Instantiate(meshItem) as GameObject;
			Texture item = texItem as Texture;
			Texture light = lightItem as Texture;
			
			MeshRenderer tr = smithyClone.GetComponentInChildren<MeshRenderer>();
			if( null != tr )
			{
				try
				{
				 	// The type is fixed to Forgingshop, which none of the listed cases match, so
				 	// the Diffuse shader branch is used. Any exception during material setup is
				 	// ignored, and the clone is still placed.
				 	GlobalType type = GlobalType.Forgingshop;
				 	switch( type )
				 	{
				 		case GlobalType.ElfTreeHouse:
				 		case GlobalType.Knowledgetrees:
				 		case GlobalType.elfpavilion:
				 		case GlobalType.mgctree:
				 		tr.sharedMaterial.shader = Shader.Find( "Custom/Lightmapped/DiffuseCut" );
				 		tr.sharedMaterial.SetTexture( "_MainTex", item );
				 		tr.sharedMaterial.SetTexture("_LightMap", light);
				 		tr.sharedMaterial.SetColor( "_Color", Color.white );
				 		break;
				 		
				 		default:
				 		tr.sharedMaterial.shader = Shader.Find( "Custom/Lightmapped/Diffuse" );
				 		tr.sharedMaterial.SetTexture( "_MainTex", item );
				 		tr.sharedMaterial.SetTexture("_LightMap", light);
				 		tr.sharedMaterial.SetColor( "_Color", Color.white );
				 		break;
				 	}
				 	
				}
				catch( System.Exception )
				{
				}
			}
			
			// The GUI layer lets the model show through the model camera. The "Take 001" clip is
			// set to loop.
			smithyClone.GetComponentInChildren<MeshRenderer>().gameObject.layer = LayerMask.NameToLayer("GUI");
			smithyClone.GetComponent<Animation>()["Take 001"].wrapMode = WrapMode.Loop;
			smithyClone.transform.parent = modelCamera.transform;
			smithyClone.transform.localPosition = tgtPos;
			smithyClone.transform.localScale = srcScale;
			smithyClone.transform.localRotation = Quaternion.Euler(new Vector3(346.0605f, 16.60369f, 346.871f));
			
			// Uses the level-0 effect, because no scene building exists to supply a level.
			PBBuildingUpgradeConf pbConf = App.Instance.configMgr.GetBuildingUpgradeConf( 10000005, 0 );
			GameObject effectone = Instantiate(Resources.Load("building/" + pbConf.effect)) as GameObject;
			effectone.transform.parent = smithyClone.transform;
			effectone.transform.localPosition = Vector3.zero;
			effectone.transform.localRotation = Quaternion.Euler(Vector3.zero);
			
			GUIShowAnim gas = uiCamera.GetComponent<GUIShowAnim>();
			gas.ScaleUpdateCallback += new GUIShowAnim.ScaleUpdateHandler(OnScaleUpdate);
		}
	}
	
	void OnLoadMeshPrefab(UnityEngine.Object item, string filename)
	{
		// A failed load returns early, so its flag stays false and the model is never built.
		if( null == item ) return;
		
		meshItem = item;
		meshLoad = true;
		
		ResReadyNotify();
	}
	
	void OnLoadTexture(UnityEngine.Object item, string filename)
	{
		if( null == item ) return;
		
		texItem = item;
		texLoad = true;
		
		ResReadyNotify();
	}
	
	void OnLoadlmTexture(UnityEngine.Object item, string filename)
	{
		if (null == item) return;
		
		lightItem = item;
		lightLoad = true;
		
		ResReadyNotify();
	}
}
