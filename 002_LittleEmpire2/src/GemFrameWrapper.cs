/*
 * Drives the gem panel. It pulls the player's gems from the item data system, sorts them and fills
 * four tabbed grids (all, attack, defence, other) by reusing, destroying or cloning GemItem
 * children. Picking a gem broadcasts the selection to the active grid. Unless the gem is at its
 * last level, the gem also goes to the synthesis controller, and that panel fades in while the
 * factory model slides and shrinks. The factory model is either cloned from the scene building or
 * assembled once three asynchronously loaded assets have all arrived, and it rescales through the
 * UI camera's GUIShowAnim callback. After a synthesis the tables are rebuilt and the controller is
 * given the refreshed copy of the same gem.
 */
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using UnityEngine;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;

public class GemFrameWrapper : MonoBehaviour {

    /// <summary>
    /// RefreshSelected reads these toggles to decide which grid receives a selection, so each
    /// toggle is expected to match the grid of the same name.
    /// </summary>
    public UIToggle All;
    public UIToggle Attack;
    public UIToggle Defence;
    public UIToggle Other;

    public GameObject NoticeLabel;

    /// <summary>
    /// Each grid needs a UIGrid component, and its parent needs a UIScrollView, because BuildTable
    /// reaches that scroll view through grid.transform.parent.
    /// </summary>
    public GameObject AllGrid;
    public GameObject AttackGrid;
    public GameObject DefenceGrid;
    public GameObject OtherGrid;

    /// <summary>
    /// Cloned by BuildTable when a grid has fewer GemItem children than gems, so it must carry a
    /// GemItem component.
    /// </summary>
    public GameObject TemplateItem;

    /// <summary>
    /// Holds the displayed factory model, set by LoadGemBuildingModel or ResReadyNotify; it stays
    /// null until one of them has built it, which is why OnEnable and OnScaleUpdate check it.
    /// </summary>
    public GameObject gemFactoryClone;

    public GameObject firstTab;
    //
    private Vector3 vComInto = new Vector3(-4, 1.2f, 22);
    /// <summary>
    /// vComeOut is the resting spot under the model camera and vComInto the spot reached when the
    /// synthesis panel is fully shown; OnSynthesisUIFadeUpdate blends between them.
    /// </summary>
    private Vector3 vComeOut = new Vector3(-4, -0.2f, 22);
    public GameObject selectItem = null;

    public GameObject particle;

    public Camera modelCamera;
    public Camera uiCamera;
    public GemSynthesisController synthesisController;

    public GameObject effect;

    /// <summary>
    /// Filled in Start from every ParticleSystem under effect, so PlayEffect must not run before
    /// Start.
    /// </summary>
    private ParticleSystem[] ptEffect;
    private enum ETable { all = 0, attack, defence, other };

    private ETable selectTable = ETable.all;
    private List<UIGameItem> items;

    private bool ifNeedReloadData = false;

    //----------------------------------------------------------------
    

    void OnDisable()
    {
        // Resets both the local selection and the static GemItem.currentGemId to 0.
        choose = 0;
        GemItem.currentGemId = 0;
    }

    void Start()
    {
        // The particles are stopped at start so the effect stays idle until PlayEffect is called.
        ptEffect = effect.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < ptEffect.Length; i++)
        {
            ptEffect[i].Stop();
        }

        LoadGemBuildingModel();
    }
    public void PlayEffect()
    {
        for (int i = 0; i < ptEffect.Length; i++)
        {
            // Simulate(0) with its default restart resets each system to time zero, so Play starts
            // the burst from its beginning even if a previous one is still running.
            ptEffect[i].Simulate(0);
            ptEffect[i].Play();
        }
    }
    void OnEnable()
    {
        // Each enable starts from the idle state: no gem in the synthesis controller, the notice
        // shown, the model back at vComeOut at unit scale and the synthesis panel fully
        // transparent.
        synthesisController.SetGem(null);
        NoticeLabel.SetActive(true);
        if (gemFactoryClone != null)
        {
            gemFactoryClone.transform.localPosition = vComeOut;
            gemFactoryClone.transform.localScale = Vector3.one;
        }
        synthesisController.GetComponent<UIPanel>().alpha = 0;
        choose = 0;
    }

    /// <summary>
    /// Orders gems by level descending, then by gid descending: a returns 1 (sorts after b) when it
    /// has the lower level, or the same level and a lower gid. E.g. levels 3 and 1 give -1, putting
    /// the level 3 gem first; equal level and gid give 0 whatever the ids.
    /// </summary>
    private int DefaultComparator(UIGameItem a, UIGameItem b)
    {
        if (a.Gem.level == b.Gem.level && a.Gem.gid == b.Gem.gid)
        {
            return 0;
        }
        if (a.Gem.level < b.Gem.level || (a.Gem.level == b.Gem.level && a.Gem.gid < b.Gem.gid))
        {
            return 1;
        }
        return -1;

    }


    public void RefreshAllTable(bool ResetP)
    {
        var gemSys= App.Instance.DataSysMgr.GetDataSys(DataSysID.Item)as DataSysItem;
        #region Get Item Lists
        // ReBuildBagList runs before GetGemList; the result is kept in items, which
        // OnSynthesisSuccess searches afterwards.
        gemSys.ReBuildBagList();
        items = gemSys.GetGemList();

        List<UIGameItem> listAll = new List<UIGameItem>();
        List<UIGameItem> listAttack = new List<UIGameItem>();
        List<UIGameItem> listDefence = new List<UIGameItem>();
        List<UIGameItem> listOther = new List<UIGameItem>();

        // Every gem goes into the all list and into exactly one type list: config type 1 to
        // attack, 2 to defence and any other value to other.
        foreach (UIGameItem item in items)
        {

            listAll.Add(item);
            var conf = App.Instance.configMgr.GetGemConf(item.Gid);
            if (conf.type == 1)
            {
                listAttack.Add(item);
            }
            else if (conf.type == 2)
            {
                listDefence.Add(item);
            }
            else
            {
                listOther.Add(item);
            }

        }

        //排序
        listAll.Sort(DefaultComparator);
        listAttack.Sort(DefaultComparator);
        listDefence.Sort(DefaultComparator);
        listOther.Sort(DefaultComparator);

        #endregion

        // ResetP is passed through so each scroll view is reset only when asked; Init asks for it
        // and OnSynthesisSuccess does not, which keeps the scroll position after a synthesis.
        BuildTable(listAll, AllGrid, ResetP);
        BuildTable(listAttack, AttackGrid, ResetP);
        BuildTable(listDefence, DefenceGrid, ResetP);
        BuildTable(listOther, OtherGrid, ResetP);

    }

    public void Init()
    {
        RefreshAllTable(true);

        ifNeedReloadData = true;
        firstTab.GetComponent<UIToggle>().value = true;
        synthesisController.SetGem(null);
    }
    //subsystem地方有更改时，reload数据
    public void NeedReloadData()
    {
        ifNeedReloadData = true;
    }
    /// <summary>
    /// Matches the grid's children to list by position: existing GemItems are refreshed in order,
    /// surplus ones destroyed and missing ones cloned from TemplateItem. E.g. 5 children and 3 gems
    /// refresh 3 and destroy the last 2; 2 children and 4 gems refresh 2 and clone 2 more.
    /// </summary>
    private void BuildTable(List<UIGameItem> list, GameObject grid,  bool ResetP)
    {
        GemItem[] childItems = grid.GetAllComponentsInChildren<GemItem>();
        List<GemItem> listChild = new List<GemItem>();
        // Repeated components are dropped so one GemItem is never refreshed or counted twice.
        foreach (var item in childItems)
        {
            if (!listChild.Contains(item))
            {
                listChild.Add(item);
            }
        }
        int index = 0;
        foreach (var item in listChild)
        {
            if (list.Count> index)
            {
                item.RefreshItem(list[index]);
                index++;
            }
            else
            {
                break;
            }
        }
        if(listChild.Count>list.Count)
        {
            for (int i = list.Count; i < listChild.Count; i++)
            {
                // Unity defers Destroy to the end of the frame, so removed items still exist until
                // then.
                Destroy(listChild[i].gameObject);
            }
        }
        else
        {
            for (int k = listChild.Count; k < list.Count; k++)
            {
                GameObject go = Instantiate(TemplateItem) as GameObject;
                GUIFrameBuilder.TransformLanguage(go);
                // Setting the parent keeps the world transform, so local position and scale are
                // reset afterwards to fit the grid.
                go.transform.parent = grid.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                GemItem item = go.GetComponent<GemItem>();
                item.RefreshItem(list[k]);
            }
        }
        
        // Flags the UIGrid to lay out the updated children again.
        grid.GetComponent<UIGrid>().repositionNow = true;
        if (ResetP)
        {
            grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        }
    }

    //选择宝石
    private long choose =0;
    /// <summary>
    /// Selects the tapped gem; choose holds its id, with 0 meaning none. The highlight is broadcast
    /// before the max-level check, so a maxed gem is still highlighted but only shows a toast and
    /// never reaches the synthesis controller.
    /// </summary>
    public void ChooseGem(GemItem item)
    {

        choose = item.gameItem.Gem.id;
        RefreshSelected();



        DataSysUser dataSysUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
        var GemConf = App.Instance.configMgr.GetGemConf(item.gameItem.Gem.gid);
        // levels is indexed by the gem's level, so the check below treats the last index as the
        // max: with 5 levels, level 4 gives 4 + 1 >= 5.
        var curLevelGemConf = GemConf.levels[item.gameItem.Gem.level];

        //如果已经达到了最大等级

        if (item.gameItem.Gem.level+1 >= GemConf.levels.Count)
        {
            UICommon.ShowToast(App.Instance.TextMgr.GetMutiText("gem_synthesis_max_level"));
            return;
        }



        selectItem = item.gameObject;
        // An active notice label marks the synthesis panel as not yet shown; ShowSynthesisUI hides
        // it, so later picks skip the fade until OnEnable or ShowNotice turns it back on.
        if (NoticeLabel.activeSelf)
        {
            ShowSynthesisUI();
        }
        //切动画
        synthesisController.SetGem(item.gameItem.Gem);
    }

    /// <summary>
    /// Sends SelectGem with the current id to every component in the active tab's grid and its
    /// children. Toggles are checked in the order All, Attack, Defence, Other and the first one on
    /// wins, so the other grids keep their old highlight.
    /// </summary>
    public void RefreshSelected()
    {
        if (All.value)
        {
            AllGrid.BroadcastMessage("SelectGem", choose);
         
        }
        else if (Attack.value)
        {
            AttackGrid.BroadcastMessage("SelectGem", choose);
        }
        else if (Defence.value)
        {
            DefenceGrid.BroadcastMessage("SelectGem", choose);
        }
        else if (Other.value)
        {
            OtherGrid.BroadcastMessage("SelectGem", choose);
        }
    }



    void ShowSynthesisUI()
    {


        NoticeLabel.SetActive(false);
        // iTween calls OnSynthesisUIFadeUpdate by name on this object with values from 0 to 1 over
        // 0.2 seconds, so that method must keep its name and single float parameter.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1,
                                                      "onupdate", "OnSynthesisUIFadeUpdate",
                                                      "time", 0.2f));


    }

    public void OnSynthesisUIFadeUpdate(float alpha)
    {
        // Alpha drives panel opacity, model scale from 1 down to 0.85 and position from vComeOut
        // to vComInto. At alpha 0.5 the scale is 0.925 and y = -0.2 + 1.4 * 0.5 = 0.5, with x and
        // z fixed at -4 and 22.
        synthesisController.GetComponent<UIPanel>().alpha = alpha;
        gemFactoryClone.transform.localScale = Vector3.one * (1 - 0.15f * alpha);
        gemFactoryClone.transform.localPosition = (vComInto - vComeOut) * alpha + vComeOut;
    }


    public void CloseUI()
    {
        App.Instance.GUIFrameMgr.DeActive(GUIFrameID.Gem);

    }



//-----------------Model-------------------
    //展示建筑模型
    public void LoadGemBuildingModel()
    {
        // Clones the gem factory already placed in the scene when there is one; the asset-loading
        // branch runs only when no such building exists.
        LogicObj buildingLogicObj= App.Instance.LogicSceneMgr.GetFirstBuildingByType((int)GlobalType.GemFactory);
        if (null != buildingLogicObj)
        {
            //如果已经有模型了
            GameObject model = Instantiate(buildingLogicObj.DisplayObject,
                                        Vector3.zero,
                                        Quaternion.Euler(new Vector3(336, 300, 30))) as GameObject;
            gemFactoryClone = model;
            gemFactoryClone.transform.parent = modelCamera.transform;
            gemFactoryClone.transform.localPosition = vComeOut;
            


            GUIShowAnim guiAnim = uiCamera.GetComponent<GUIShowAnim>();
            // Hooks the model to the UI camera's GUIShowAnim so OnScaleUpdate can rescale it.
            guiAnim.ScaleUpdateCallback += new GUIShowAnim.ScaleUpdateHandler(OnScaleUpdate);
        }
        else
        {
             
            // Falls back to the gem factory's level 0 upgrade config and requests the prefab, its
            // texture and the texture with the _lm suffix. Each callback stores its asset, and
            // ResReadyNotify builds the model once all three have arrived, in any order.
            string model = App.Instance.configMgr.GetBuildingUpgradeConf((int)GlobalType.GemFactory, 0).model;
            string tex = App.Instance.configMgr.GetBuildingUpgradeConf((int)GlobalType.GemFactory, 0).texture;
            string texlm = tex+ "_lm";

            App.Instance.ResMgr.GetAsset(model + ".prefab", model + ".prefab", new ResListener(OnLoadMeshPrefab, string.Empty));
            App.Instance.ResMgr.GetAsset(tex + ".png", tex + "_tex", new ResListener(OnLoadTexture, string.Empty));
            App.Instance.ResMgr.GetAsset(texlm + ".png", tex + "_tex", new ResListener(OnLoadlmTexture, string.Empty));
        }
    }

    //鼠标滚轮事件
    public void OnScaleUpdate(float scale)
    {
        if (gemFactoryClone != null)
        {
            // Scales inversely to the reported factor, e.g. 2 gives 0.5; this overwrites the scale
            // set by OnSynthesisUIFadeUpdate.
            gemFactoryClone.transform.localScale = Vector3.one / scale;
        }
    }


    #region
    public void OnSynthesisSuccess()
    {

        // Rebuilds the tables without resetting scroll positions, which also refills items with
        // fresh gem data.
        RefreshAllTable(false);

        // The controller gets the refreshed gem with the same id, or null if none matches; the
        // effect plays in both cases.
        if (synthesisController.Gem != null)
        {
            var previewGem = synthesisController.Gem;
            PBViewGem newGem = null;
            foreach (var item in items)
            {
                if (item.Gem.id == previewGem.id)
                {
                    newGem = item.Gem;
                }
            }
            synthesisController.SetGem(newGem);
            PlayEffect();
        }


        
    }

    void ShowNotice()
    {
        NoticeLabel.SetActive(true);
    }

    /// <summary>
    /// Assets delivered by the three load callbacks (model prefab, texture, lightmap texture), each
    /// paired with a flag set once it has arrived.
    /// </summary>
    Object al = null;
    Object albm = null;
    Object almlm = null;
    private bool bl = false, blbm = false, blmlm = false;
    /// <summary>
    /// Runs after every load callback but builds only when all three flags are set, so the model
    /// appears when the last asset arrives. A callback with a null asset never sets its flag, and
    /// then no model is built.
    /// </summary>
    private void ResReadyNotify()
    {
        if (bl && blbm && blmlm)
        {

            gemFactoryClone = Instantiate(al) as GameObject;
            Texture alTexture = albm as Texture;
            Texture lmTexture = almlm as Texture;
            MeshRenderer renderMessh = gemFactoryClone.GetComponentInChildren<MeshRenderer>();
            // Both branches assign the loaded texture as _MainTex, the lightmap texture as
            // _LightMap and white as _Color; they differ only in the shader. Changing
            // sharedMaterial alters the material for every renderer sharing it. Any exception here
            // is swallowed and setup continues with the model as it is.
            if (null != renderMessh)
            {
                try
                {
                    GlobalType buildingType = GlobalType.Forgingshop;
                    switch (buildingType)
                    {
                        case GlobalType.ElfTreeHouse:
                        case GlobalType.Knowledgetrees:
                        case GlobalType.elfpavilion:
                        case GlobalType.mgctree:
                            renderMessh.sharedMaterial.shader = Shader.Find("Custom/Lightmapped/DiffuseCut");
                            renderMessh.sharedMaterial.SetTexture("_MainTex", alTexture);
                            renderMessh.sharedMaterial.SetTexture("_LightMap", lmTexture);
                            renderMessh.sharedMaterial.SetColor("_Color", Color.white);
                            break;
                        default:
                            renderMessh.sharedMaterial.shader = Shader.Find("Custom/Lightmapped/Diffuse");
                            renderMessh.sharedMaterial.SetTexture("_MainTex", alTexture);
                            renderMessh.sharedMaterial.SetTexture("_LightMap", lmTexture);
                            renderMessh.sharedMaterial.SetColor("_Color", Color.white);
                            break;
                    }
                   
                }
                catch (System.Exception)
                {
                   
                }

            }
            // Moves the renderer's object onto the GUI layer, loops the Take 001 clip, and places
            // the model under the model camera at vComeOut with the same Euler angles as the
            // scene-clone path.
            gemFactoryClone.GetComponentInChildren<MeshRenderer>().gameObject.layer = LayerMask.NameToLayer("GUI");
            gemFactoryClone.GetComponent<Animation>()["Take 001"].wrapMode = WrapMode.Loop;
            gemFactoryClone.transform.parent = modelCamera.transform;
            gemFactoryClone.transform.localPosition = vComeOut;
            gemFactoryClone.transform.localRotation = Quaternion.Euler(new Vector3(336, 300, 30));


            //效果
            PBBuildingUpgradeConf buildingConf = App.Instance.configMgr.GetBuildingUpgradeConf((int)GlobalType.GemFactory, 0);
            // The effect prefab named in the factory config is loaded from the Resources folder
            // building/ and attached at the model's origin.
            GameObject effectPrefab = Instantiate(Resources.Load("building/" + buildingConf.effect)) as GameObject;
            effectPrefab.transform.parent = gemFactoryClone.transform;
            effectPrefab.transform.localPosition = Vector3.zero;
            effectPrefab.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

            GUIShowAnim guiAnim = uiCamera.GetComponent<GUIShowAnim>();
            guiAnim.ScaleUpdateCallback += new GUIShowAnim.ScaleUpdateHandler(OnScaleUpdate);
             
        }
    }
    #endregion

    /// <summary>
    /// Each loader ignores a null asset, stores a non-null one, sets its flag and re-checks
    /// readiness.
    /// </summary>
    private void OnLoadMeshPrefab(Object obj, System.String path)
    {
        if (null == obj) { return; }
        al = obj;
        bl = true;
        ResReadyNotify();
    }
    private void OnLoadTexture(Object obj, System.String path)
    {
        if (null == obj) { return; }
        albm = obj;
        blbm = true;
        ResReadyNotify();
    }
    private void OnLoadlmTexture(Object obj, System.String path)
    {
        if (null == obj) { return; }
        almlm = obj;
        blmlm = true;
        ResReadyNotify();
    }
}
