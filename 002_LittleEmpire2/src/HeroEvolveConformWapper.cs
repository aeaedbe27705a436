/*
 * Shows the hero evolution confirmation. It reads the hero selected by EvFrame.heroId, fills in
 * the name, star level, base stats before and after the star change and the skill-unlock rows, and
 * requests three assets: a mesh prefab, a texture and an animation prefab. Each load callback
 * stores its asset, sets a ready flag and calls ResReadyNotify, which builds the preview model
 * only once all three flags are set, so the loads may finish in any order. Materials created for
 * the model are collected in mats and destroyed in OnDestroy. Drag and PlayAnimation act only
 * after the model exists.
 */
using LittleEmpire2;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.UI;
using ServerCom = com.zenmera.highlordserver.proto;
using com.zenmera.highlordserver.proto.view;
using System.Collections.Generic;
using UnityEngine;
using EvFrame=LittleEmpire2.GameLogic.UI.HeroEvolveConformFrame;

public class HeroEvolveConformWapper : MonoBehaviour
{

    public UILabel Def;
    public UILabel Mk;
    public UILabel Atk;
    public UILabel Fq;
    public UILabel Hp;

    public UILabel Def2;
    public UILabel Mk2;
    public UILabel Atk2;
    public UILabel Fq2;
    public UILabel Hp2;

    public UILabel Name;
    public UILabel Upgrade;
    public UILabel[] Names;
    public UILabel[] OpenUpgrades;

    public UILabel[] OpenSkillNames;

    public GameObject HeroRoot;

    private PBViewHero heroData;
    private long heroId;

    private GameObject model;
    private Object prefabMesh;
    private Object prefabTexture;
    private Object prefabAnimation;
    private bool meshReady;
    private bool textureReady;
    private bool animationReady;

    /// <summary>
    /// Holds the material instances created when r.material is read in ResReadyNotify. DestroyModel
    /// does not clear this list, so the materials stay in it until OnDestroy.
    /// </summary>
    private List<Material> mats = new List<Material>();
    void OnDestroy()
    {
        foreach (var m in mats)
        {
            GameObject.DestroyImmediate(m);
        }
        mats.Clear();
    }

    void InitHeroInfoUI()
    {
        var pbWarrior = (DataSysWarrior)App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior);
		heroData = pbWarrior.GetHero (EvFrame.heroId);
        // The old model is removed before new loads begin. Its ready flags and assets are always
        // reset.
        DestroyModel();

        var heroconf = App.Instance.configMgr.GetHeroConf(heroData.gid, heroData.star);
        Name.text = App.Instance.TextMgr.GetMutiText(heroconf.nameId);
        Upgrade.text = "+" + heroData.star;
        App.Instance.ResMgr.GetAsset(heroconf.model + ".prefab", heroconf.model + ".prefab", new ResListener(OnLoadMeshPrefab));
        //纹理
        string prefix = heroconf.texture.Substring(0, 13);
        App.Instance.ResMgr.GetAsset(heroconf.texture + ".png", prefix + "_tex", new ResListener(OnLoadTexture));

        //动画
        string path = heroconf.model.Substring(0, heroconf.model.LastIndexOf("_"));
        App.Instance.ResMgr.GetAsset(path + "_ani.prefab", path + "_ani.prefab", new ResListener(OnLoadAniPrefab));

        // The labels are filled at once; they do not wait for the asset loads.
        SetHeroAttr(heroData);

    }

    void SetHeroAttr(PBViewHero newHeroData)
    {
        // The left column shows the config one star below the hero's current star, and the right
        // column shows the current star, e.g. star 3 compares star 2 with star 3.
        var prevHeroConf = App.Instance.configMgr.GetHeroConf(newHeroData.gid, newHeroData.star - 1);
        Hp.text = prevHeroConf.hero.baseHp.ToString();
        Atk.text = prevHeroConf.hero.baseAttack.ToString();
        Def.text = prevHeroConf.hero.basePhysicalArmor.ToString();
        Fq.text = prevHeroConf.hero.baseAp.ToString();
        Mk.text = prevHeroConf.hero.baseMagicArmor.ToString();

        var nextHeroConf = App.Instance.configMgr.GetHeroConf(newHeroData.gid, newHeroData.star);
        Hp2.text = nextHeroConf.hero.baseHp.ToString();
        Atk2.text = nextHeroConf.hero.baseAttack.ToString();
        Def2.text = nextHeroConf.hero.basePhysicalArmor.ToString();
        Fq2.text = nextHeroConf.hero.baseAp.ToString();
        Mk2.text = nextHeroConf.hero.baseMagicArmor.ToString();

        // Every row is blanked first so that rows without a skill stay empty. OpenUpgrades and
        // OpenSkillNames must be at least as long as Names.
        for (int i = 0; i < Names.Length; i++)
        {
            Names[i].text = string.Empty;
            OpenUpgrades[i].text = string.Empty;
            OpenSkillNames[i].text = string.Empty;

        }
        var skilllink = App.Instance.configMgr.GetHeroSkillConf(newHeroData.gid);
        // skillinfo is a flat list of triples: index i holds the skill id and i+2 the star level
        // at which it opens, while i+1 is not read. Six entries fill rows 0 and 1, and the number
        // of triples must not exceed Names.Length.
        for (int i = 0; i < skilllink.skillinfo.Count; i += 3)
        {
            Names[i / 3].text = App.Instance.TextMgr.GetMutiText(nextHeroConf.nameId);
            OpenUpgrades[i / 3].text ="+" + skilllink.skillinfo[i + 2];
            var skillinfo = App.Instance.configMgr.GetSkillConf(skilllink.skillinfo[i]);
            OpenSkillNames[i / 3].text = string.Format(App.Instance.TextMgr.GetMutiText("hero_evolve_openskill"), App.Instance.TextMgr.GetMutiText(skillinfo.nameId));
        }
     

    }

    /// <summary>
    /// DestroyImmediate removes the old model at once rather than at frame end. Clearing the flags
    /// means a new model is built only after all three new loads report back.
    /// </summary>
    void DestroyModel()
    {
        if (model != null)
        {
            GameObject.DestroyImmediate(model);
            model = null;
        }
        prefabMesh = null;
        prefabTexture = null;
        prefabAnimation = null;
        meshReady = false;
        textureReady = false;
        animationReady = false;
    }

  

    void OnLoadMeshPrefab(Object rawObj, string url)
    {
        // A failed load leaves its flag false, so no model is built for this request.
        if (null == rawObj)
        {
            return;
        }

        prefabMesh = rawObj;
        meshReady = true;
        Logger.Log(" *********************** OnLoadMeshPrefab *********************** ");
        ResReadyNotify();
    }

    void OnLoadAniPrefab(Object rawObj, string url)
    {
        if (null == rawObj)
        {
            return;
        }

        prefabAnimation = rawObj;
        animationReady = true;
        Logger.Log(" *********************** OnLoadAniPrefab *********************** ");
        ResReadyNotify();
    }

    void OnLoadTexture(Object rawObj, string url)
    {

        if (null == rawObj)
        {
            return;
        }

        prefabTexture = rawObj;
        textureReady = true;
        Logger.Log(" *********************** OnLoadTexture *********************** ");
        ResReadyNotify();
    }

    void ResReadyNotify()
    {
        // When the object is inactive, all three flags are cleared and nothing is built; assets
        // that already arrived then need to be reported again before a model appears.
        if (!gameObject.activeSelf)
        {
            meshReady = false;
            textureReady = false;
            animationReady = false;
            return;
        }

        // This default facing is replaced by the config's uiDirection once the model is built.
        HeroRoot.transform.rotation = Quaternion.Euler(0, 180, 0);
        if (meshReady && textureReady && animationReady)
        {
            model = GameObject.Instantiate(prefabMesh) as GameObject;
            model.transform.parent = HeroRoot.transform;
            model.transform.localPosition = Vector3.zero;
            model.transform.localRotation = Quaternion.identity;

            CharacterLoader.CopyAnimation(model, prefabAnimation, "idle");

            var texture = prefabTexture as Texture;
            var skinRenders = model.GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (var r in skinRenders)
            {
                r.gameObject.layer = LayerMask.NameToLayer("GUI");
                // Reading r.material creates a per-renderer material copy, which is why each one
                // is added to mats for later destruction.
                var mat = r.material;
                mat.shader = Shader.Find("Self-Illumin/Diffuse");
                mat.color = new Color(0.6f, 0.6f, 0.6f, 1);
                // Queue 4000 is Unity's Overlay queue, so the model is drawn after regular and
                // transparent geometry.
                mat.renderQueue = 4000;
                mat.mainTexture = texture;
                mats.Add(mat);
            }


            var heroconf = App.Instance.configMgr.GetHeroConf(heroData.gid, heroData.star);
            var v = model.transform.localScale;
            // uiSize multiplies the prefab's own scale, so a scale of 1 with a uiSize of 1.5 gives
            // 1.5.
            v *=heroconf.uiSize;
            model.transform.localScale = v;
            HeroRoot.transform.rotation = Quaternion.Euler(0, heroconf.uiDirection, 0);
            Logger.Log(" *********************** ResReadyNotify *********************** ");

        }
    }

    void Drag(Vector2 v2)
    {
        if (null != model)
        {
            // Rotates around the model's own up axis by the negated horizontal drag, so a drag of
            // +10 turns it -10 degrees.
            model.transform.Rotate(Vector3.up,-v2.x);
        }

    }

    void PlayAnimation(string animationName)
    {
        if (null != model)
        {
            var animation = model.GetComponent<Animation>();
            // A request is ignored unless idle is playing, so a running animation is not cut
            // short; after the requested clip ends, the queued idle resumes.
            if (!animation.IsPlaying("idle"))
                return;
            animation.Play(animationName);
            animation.PlayQueued("idle");
        }
    }
}
