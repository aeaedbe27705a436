/*
 * Shows one soldier upgrade entry with its name, level, upgrade cost or lock text, and a 3D model.
 * InitSoldierUpgradeItem fills the labels from the warrior config for productionID, removes the
 * previous model, and requests mesh, texture and animation assets. Each asset's callback sets a
 * flag and calls ResReadyNotify, and the model is built once all three flags are set, with a gray
 * shader when the entry is locked. OnClick shows a toast for locked entries and otherwise sends
 * the stored info in a SoldierUpgradeItemInfoMsg.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.Base.ResMgr;

using UnityEngine;

using com.zenmera.highlordserver.proto.config;

public class SoldierUpgradeItem : MonoBehaviour
{
    public GameObject BK;
    public GameObject Gold;
    public GameObject GoldLabel;
    public SoldierUpgradeInfo Info;
    public GameObject LevelLabel;
    public GameObject LockedLabel;
    public GameObject SoldierRoot;
    public GameObject nameLabel;
    public GameObject textureUI;

    bool mLoadAni;
    Object mMeshPrefab;
    GameObject mHumanObj;
    bool mLoadMeshPrefab;
    Object mAniPrefab;
    bool mLoadTexture = false;
    Object mTexture;
    /// <summary>
    /// Holds the material copy that mesh.material creates, so that OnDestroy can destroy it.
    /// </summary>
    Material meshMaterial = null;

    void OnDestroy()
    {
        if (meshMaterial != null)
        {
            DestroyImmediate(meshMaterial);
            meshMaterial = null;
        }
    }

    void InitSoldierUpgradeItem(SoldierUpgradeInfo info)
    {
        Info = info;
        // The config is looked up at level 0 for productionID cast to int; its name is shown in
        // both the locked and the unlocked branch.
        PBWarriorConf temp = App.Instance.configMgr.GetWarriorConf((int)Info.productionID, 0);
        if (!Info.isLocked)
        {
            UILabel labelN = nameLabel.GetComponent<UILabel>();
            labelN.text = App.Instance.TextMgr.GetMutiText(temp.nameId);

            labelN = LevelLabel.GetComponent<UILabel>();
            DataSysWarrior ds = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
            // The shown level comes from the warrior data system plus one, with a space after Lv,
            // so level 0 reads Lv 1.
            int level = ds.GetSoldierProductLevel((int)Info.productionID);
            labelN.text = "Lv " + (level + 1);

            labelN = GoldLabel.GetComponent<UILabel>();
            labelN.text = Info.levelCost.ToString();
            DataSysUser dsu = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            // The cost label takes the warning color when the user's gold is below levelCost, for
            // example 50 gold against 80, and is white otherwise.
            if (dsu.user.gold < Info.levelCost)
            {
                labelN.color = new Color(1, 0.2509804f, 0.0f); //For Labels
            }
            else
            {
                labelN.color = Color.white;
            }

            UISprite tex = textureUI.GetComponent<UISprite>();
            tex.spriteName = temp.icon;
            LockedLabel.SetActive(false);

            tex = BK.GetComponent<UISprite>();
            tex.spriteName = "icon_beijing";
        }
        else
        {
            UILabel labelN = nameLabel.GetComponent<UILabel>();
            labelN.text = App.Instance.TextMgr.GetMutiText(temp.nameId);
            nameLabel.GetComponent<UILabel>().color = Color.gray; //For Labels
            nameLabel.GetComponent<UILabel>().effectColor = new Color(0.5647059f, 0.5647059f, 0.5647059f);
            nameLabel.GetComponent<UILabel>().gradientTop = Color.gray;
            nameLabel.GetComponent<UILabel>().gradientBottom = Color.gray;

            LockedLabel.SetActive(true);
            LockedLabel.GetComponent<UILabel>().color = Color.gray; //For Labels
            LockedLabel.GetComponent<UILabel>().effectColor = new Color(0.5647059f, 0.5647059f, 0.5647059f);
            string content = App.Instance.TextMgr.GetMutiText("text_187");
            // requestBuildingLevel is shown plus one, so a value of 2 fills {0} with 3.
            content = content.Replace("{0}", (Info.requestBuildingLevel + 1).ToString());
            LockedLabel.GetComponent<UILabel>().text = content;
            LevelLabel.SetActive(false);
            GoldLabel.SetActive(false);
            Gold.SetActive(false);

            UISprite tex = BK.GetComponent<UISprite>();
            // Locked entries use the same background sprite as unlocked ones; only the gray
            // labels, the hidden cost widgets and the model's shader mark them as locked.
            tex.spriteName = "icon_beijing";
        }

        // Destroy is deferred to the end of the frame; the load flags are cleared here and the
        // cached assets are left set.
        if (mHumanObj != null)
        {
            GameObject.Destroy(mHumanObj);
            mHumanObj = null;
        }
        mLoadMeshPrefab = false;
        mLoadTexture = false;
        mLoadAni = false;

        
        App.Instance.ResMgr.GetAsset(temp.model + ".prefab", temp.model + ".prefab", new ResListener(OnLoadMeshPrefab, string.Empty));
        // The texture key takes the first 13 characters of the texture name, which must be at
        // least that long. The animation name cuts the model name at its last underscore, which
        // must exist.
        string iconName = temp.texture.Substring(0,13);
        App.Instance.ResMgr.GetAsset(temp.texture + ".png", iconName + "_tex", new ResListener(OnLoadTexture, string.Empty));
        string tempName = temp.model.Substring(0, temp.model.LastIndexOf("_"));
        App.Instance.ResMgr.GetAsset(tempName + "_ani.prefab", tempName + "_ani.prefab", new ResListener(OnLoadAniPrefab, string.Empty));
        
    }
    void OnClick()
    {
        // A locked entry only shows a toast built from the same unlock text as its lock label, and
        // no message is sent.
        if (Info.isLocked)
        {
            string str = App.Instance.TextMgr.GetMutiText("text_187");
            str = str.Replace("{0}", (Info.requestBuildingLevel + 1).ToString());
            UICommon.ShowToast(str);
            return;
        }
        SoldierUpgradeItemInfoMsg msg = new SoldierUpgradeItemInfoMsg("SoldierUpgradeItemInfoMsg");
        msg.soldierupgradeinfo = Info;
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg);

    }
    #region LoadResource
    void OnLoadMeshPrefab(Object obj, string guid)
    {
        // A null asset leaves its flag unset, so ResReadyNotify is not reached and this round
        // builds no model.
        if (null == obj)
        {
            return;
        }

        mMeshPrefab = obj;
        mLoadMeshPrefab = true;

        Logger.Log(" *********************** OnLoadMeshPrefab *********************** ");

        ResReadyNotify();
    }

    void OnLoadAniPrefab(Object obj, string guid)
    {
        if (null == obj)
        {
            return;
        }

        mAniPrefab = obj;
        mLoadAni = true;

        Logger.Log(" *********************** OnLoadAniPrefab *********************** ");
        ResReadyNotify();
    }
    void OnLoadTexture(Object obj, string guid)
    {
        if (null == obj)
        {
            return;
        }

        mTexture = obj;
        mLoadTexture = true;
        Logger.Log(" *********************** OnLoadTexture *********************** ");

        ResReadyNotify();
    }
    void ResReadyNotify()
    {
        // An inactive item drops all three flags and builds nothing. Later callbacks set only
        // their own flag, so a model appears only after InitSoldierUpgradeItem requests every
        // asset again.
        if(!gameObject.activeSelf)
        {
            mLoadMeshPrefab = false;
            mLoadTexture = false;
            mLoadAni = false;
            return;
        }

        SoldierRoot.transform.rotation = Quaternion.Euler(0, 180, 0); // for set the model angle
        // With all three assets present, a copy of the mesh prefab is parented under SoldierRoot
        // at its local origin with identity local rotation.
        if (mLoadMeshPrefab && mLoadTexture && mLoadAni)
        {
            mHumanObj = GameObject.Instantiate(mMeshPrefab) as GameObject;
            mHumanObj.transform.parent = SoldierRoot.transform;
            mHumanObj.transform.localPosition = Vector3.zero;
            mHumanObj.transform.localRotation = Quaternion.identity;

            CharacterLoader.CopyAnimation(mHumanObj, mAniPrefab, "idle");

            Texture tex = (Object)mTexture as Texture;
            var mesh = mHumanObj.GetComponentInChildren<SkinnedMeshRenderer>();
            if ((null != mesh))
            {
                meshMaterial = mesh.material;
                // isLocked selects the gray shader, and otherwise Diffuse is used; the texture and
                // the render queue are the same in both cases.
                if (Info.isLocked)
                {
                    meshMaterial.shader = Shader.Find("Custom/GrayColor");
                    meshMaterial.mainTexture = tex;
                    meshMaterial.renderQueue = 4000;
                }
                else
                {
                    meshMaterial.shader = Shader.Find("Diffuse");
                    meshMaterial.mainTexture = tex;
                    meshMaterial.renderQueue = 4000;
                }
            }

            mHumanObj.GetComponentInChildren<SkinnedMeshRenderer>().gameObject.layer = LayerMask.NameToLayer("GUI");
            PBWarriorConf pbWarrior = App.Instance.configMgr.GetWarriorConf((int)Info.productionID, 0);

            Vector3 scale = mHumanObj.transform.localScale;
            // uiSize multiplies the prefab's scale, so a value of 2 turns a unit scale into 2 on
            // each axis; uiDirection then replaces the 180-degree facing set at the top.
            scale *= pbWarrior.uiSize;
            mHumanObj.transform.localScale = scale;

            SoldierRoot.transform.rotation = Quaternion.Euler(0, pbWarrior.uiDirection, 0); // for set the model angle
            Logger.Log(" *********************** ResReadyNotify *********************** ");
        }
    }
    #endregion
}
