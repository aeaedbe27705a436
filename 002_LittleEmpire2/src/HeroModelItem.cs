/*
 * Shows a hero's 3D model inside a UI panel. InitHeroModelItem drops any earlier model and asks
 * the resource manager for three assets named from the hero config: the mesh prefab, the texture
 * and the animation prefab. Each load callback stores its asset, sets its flag and calls
 * ResReadyNotify, which builds the model only when all three flags are set, so the loads can
 * finish in any order. The built model gets material copies using the Mask/Content shader and the
 * loaded texture, and OnDestroy frees them.
 */
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;

public class HeroModelItem : MonoBehaviour
{
    public PBViewHero Hero;

    public GameObject HeroRoot;
    public GameObject Shadow;
    public GameObject Panel;
    // LoadFlag
    private bool bFinishLoadAnimPrefab = false;
    private UnityEngine.Object oAnm;
    private GameObject heroModel = null;
    private bool bFinishLoadMeshPrefab = false;
    private UnityEngine.Object oMesh;
    private bool bFinishLoadTexturePrefab = false;
    private UnityEngine.Object oTex;

    /// <summary>
    /// Material copies made by reading smr.material; kept so OnDestroy can free them.
    /// </summary>
    private List<Material> mats = new List<Material>();

    void OnDestroy()
    {
        foreach (Material mat in this.mats)
        {
            DestroyImmediate(mat);
        }
        this.mats.Clear();
    }

    /// <summary>
    /// Clears the model and all three load flags, so a new binding waits for fresh loads.
    /// </summary>
    private void DestroyModel()
    {
        if (heroModel != null)
        {
            DestroyImmediate(heroModel);
            heroModel = null;
        }
        oMesh = null;
        oTex = null;
        oAnm = null;
        bFinishLoadMeshPrefab = false;
        bFinishLoadTexturePrefab = false;
        bFinishLoadAnimPrefab = false;
    }

    private void InitHeroModelItem(PBViewHero pbHero)
    {

        Hero = pbHero;
        this.DestroyModel();
        PBWarriorConf heroConf = App.Instance.configMgr.GetHeroConf(Hero.gid, Hero.star);
        App.Instance.ResMgr.GetAsset(heroConf.model + ".prefab", heroConf.model + ".prefab", new ResListener(OnLoadMeshPrefab, string.Empty));
        // The texture config name needs at least 13 characters, because its first 13 plus _tex
        // form the asset name.
        string texturename = heroConf.texture.Substring(0, 13);
        App.Instance.ResMgr.GetAsset(heroConf.texture + ".png", texturename + "_tex", new ResListener(OnLoadTexture, string.Empty));

        // The animation prefab name is the model name up to its last underscore plus _ani, so a
        // model hero_a_01 loads hero_a_ani.prefab; the model name must contain an underscore.
        string aninameLeft = heroConf.model.Substring(0, heroConf.model.LastIndexOf("_"));
        App.Instance.ResMgr.GetAsset(aninameLeft + "_ani.prefab", aninameLeft + "_ani.prefab", new ResListener(OnLoadAniPrefab, string.Empty));
    }

    private void OnClick()
    {
        ClkHeroToBattleMsg msg = new ClkHeroToBattleMsg("ClkHeroToBattleMsg");
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg);
    }

    private void OnLoadMeshPrefab(UnityEngine.Object obj, string strPath)
    {
        // A failed load leaves its flag unset, so the model is not built for this binding.
        if (null == obj)
        {
            return;
        }
        oMesh = obj;
        bFinishLoadMeshPrefab = true;
        ResReadyNotify();
    }

    private void OnLoadAniPrefab(UnityEngine.Object obj, string strPath)
    {
        if (null == obj)
        {
            return;
        }
        oAnm = obj;
        this.bFinishLoadAnimPrefab = true;
        ResReadyNotify();
    }

    private void OnLoadTexture(UnityEngine.Object obj, string strPath)
    {
        if (null == obj)
        {
            return;
        }
        oTex = obj;
        bFinishLoadTexturePrefab = true;
        ResReadyNotify();
    }

    private void ResReadyNotify()
    {
        // While the object is inactive, any finished load clears all three flags, so the model is
        // not built later unless the item is bound again.
        if (!this.gameObject.activeSelf)
        {
            bFinishLoadTexturePrefab = false;
            bFinishLoadMeshPrefab = false;
            bFinishLoadAnimPrefab = false;
            return;
        }
        // Applied on every load callback, then replaced by the configured direction once the model
        // is built.
        this.HeroRoot.transform.rotation = Quaternion.Euler(0, 180, 0);
        if (this.bFinishLoadMeshPrefab && this.bFinishLoadTexturePrefab && this.bFinishLoadAnimPrefab)
        {
            heroModel = Instantiate(oMesh) as GameObject;
            heroModel.transform.parent = HeroRoot.transform;
            heroModel.transform.localPosition = Vector3.zero;
            heroModel.transform.localRotation = Quaternion.identity;
            // Attaches the idle animation from the animation prefab to the new model.
            CharacterLoader.CopyAnimation(heroModel, oAnm, "idle");

            Texture tex = oTex as Texture;
            Shader myShader = Shader.Find("Mask/Content");
            SkinnedMeshRenderer[] smrs = heroModel.GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (SkinnedMeshRenderer smr in smrs)
            {
                // Each renderer's material copy gets the mask shader and the loaded texture, and
                // the renderer moves to the GUI layer.
                Material mat = smr.material;
                mat.shader = myShader;
                mat.mainTexture = tex;
                this.mats.Add(mat);
                smr.gameObject.layer = LayerMask.NameToLayer("GUI");
            }


            PBWarriorConf heroConf = App.Instance.configMgr.GetHeroConf(Hero.gid, Hero.star);
            Vector3 newscale = heroModel.transform.localScale;
            // uiSize multiplies the prefab's own scale: 1 keeps it and 2 doubles it.
            newscale *= heroConf.uiSize;
            heroModel.transform.localScale = newscale;
            HeroRoot.transform.rotation = Quaternion.Euler(0, (float)heroConf.uiDirection, 0);
            InvalidatePanel();
        }
    }

    private void InvalidatePanel()
    {
        // Defers the refresh through Invoke, so it runs on a later call after the model is in
        // place.
        Invoke("InvalidatePanelImpl", 0.001f);
    }

    private void InvalidatePanelImpl()
    {
        Panel.GetComponent<UIPanel>().SetDirty();
    }
}
