/*
 * Shows one recruitable soldier with its stats and a live 3D model. InitSoldierItem fills the
 * labels in either a gray locked style or a normal style, clears any previous model, and starts
 * three asynchronous loads: mesh prefab, texture and animation prefab. Each load callback stores
 * its asset, sets its flag and calls ResReadyNotify, which builds the model only when all three
 * flags are set, so the loads may finish in any order. OnClick and OnDestroy use the Info and the
 * material kept from these steps.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.Base.ResMgr;

using UnityEngine;

using LittleEmpire2.Base.Util;

using com.zenmera.highlordserver.proto.config;

public class SoldierItem : MonoBehaviour
{
    public GameObject BK;
    public GameObject Gold;
    public GameObject GoldLabel;
    public GameObject Icon;
    public SoldierRecruitmentInfo Info;
    public GameObject LevelLabel;
    public GameObject LockedLabel;
    public GameObject NumLabel;
    public GameObject Population;
    public GameObject PopulationLabel;
    public GameObject SoldierInfo;
    public GameObject SoldierRoot;
    public GameObject nameLabel;
    public GameObject time;
    public GameObject timeLabel;

    bool mPressDown = false;
    bool mLoadAni;
    Object mMeshPrefab;
    GameObject mHumanObj;
    bool mLoadMeshPrefab;
    Object mAniPrefab;
    bool mLoadTexture = false;
    Object mTexture;
    float mPressTime = 0.0f;
    /// <summary>
    /// Holds the per-renderer copy that Renderer.material creates, so that OnDestroy can destroy it
    /// explicitly.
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

    // Update is called once per frame
    void Update()
    {
        // While the item is pressed, frame time accumulates; once it passes 0.3 seconds on a
        // draftable soldier it restarts from 0, and releasing the press resets it.
        if (mPressDown)
        {
            mPressTime += App.Instance.Clock.ElapsedTimeFloat;
            if (mPressTime > 0.3f && Info.mCanDrafted)
            {
                mPressTime = 0;
            }
        }
        else
        {
            mPressTime = 0;
        }
    }

    /**
     * 根据招募部队的信息，更新渲染/界面/数据
     */
    void InitSoldierItem(SoldierRecruitmentInfo data)
    {
        Info = data;

        UILabel labelName = nameLabel.GetComponent<UILabel>();
        // Locked soldiers get gray name and lock labels and the lock text, and the level, cost,
        // count, workforce and time widgets are hidden.
        if (!Info.mCanDrafted)
        {
            labelName.text = Info.mDetail;
            nameLabel.GetComponent<UILabel>().color = Color.gray; //For Labels
            nameLabel.GetComponent<UILabel>().effectColor = new Color(0.5647059f,0.5647059f,0.5647059f);
            nameLabel.GetComponent<UILabel>().gradientTop = Color.gray;
            nameLabel.GetComponent<UILabel>().gradientBottom = Color.gray;

            LockedLabel.SetActive(true);
            LockedLabel.GetComponent<UILabel>().color = Color.gray; //For Labels
            LockedLabel.GetComponent<UILabel>().effectColor = new Color(0.5647059f, 0.5647059f, 0.5647059f);
            string content = App.Instance.TextMgr.GetMutiText("text_187");
            // The lock level is shown plus one, so a mLockLevel of 4 fills {0} with 5.
            content = content.Replace("{0}", (Info.mLockLevel + 1).ToString());
            LockedLabel.GetComponent<UILabel>().text = content;

            LevelLabel.SetActive(false);
            Gold.SetActive(false);
            GoldLabel.SetActive(false);
            NumLabel.SetActive(false);
            Population.SetActive(false);
            time.SetActive(false);
            timeLabel.SetActive(false);
            SoldierInfo.SetActive(true);
            UISprite texBK = BK.GetComponent<UISprite>();
            texBK.spriteName = "icon_beijinghb";
        }
        else
        {
            labelName.text = Info.mDetail;

            LockedLabel.SetActive(false);

            UILabel labelLevel = LevelLabel.GetComponent<UILabel>();
            // The level comes from the warrior data system rather than from Info and is written
            // back into Info.mSoldierLevel; level 2 shows as Lv3.
            DataSysWarrior ds = App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior) as DataSysWarrior;
            int level = ds.GetSoldierProductLevel(Info.mSoldierID);
            Info.mSoldierLevel = level;
            labelLevel.text = "Lv" + (level + 1);

            UILabel labelGold = GoldLabel.GetComponent<UILabel>();
            labelGold.text = Info.mGold.ToString();
            DataSysUser dsu = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            // The cost takes the warning color when the user cannot afford it, for example 90 gold
            // against a cost of 100, and is white otherwise.
            if (dsu.user.gold < Info.mGold)
            {
                labelGold.color = new Color(1, 0.2509804f, 0.0f); //For Labels
            }
            else
            {
                labelGold.color = Color.white;
            }

            labelName = timeLabel.GetComponent<UILabel>();
            labelName.text = SysUtil.SecToStr((long)Info.mTime);
            labelName = NumLabel.GetComponent<UILabel>();
            string content = App.Instance.TextMgr.GetMutiText("text_524");
            int SoldierCount = ds.GetSoldierCount(Info.mSoldierID);
            content = content.Replace("{0}", SoldierCount.ToString());
            labelName.text = content;

            labelGold = PopulationLabel.GetComponent<UILabel>();
            labelGold.text = Info.mWorkforce.ToString();
            
            UISprite texImage = Icon.GetComponent<UISprite>();
            PBWarriorConf warrior = App.Instance.configMgr.GetWarriorConf(Info.mSoldierID, 0);
            texImage.spriteName = warrior.icon;
            texImage.color = Color.white; //For Sprites

            UISprite texBK = BK.GetComponent<UISprite>();
            texBK.spriteName = "icon_beijing";

            SoldierInfo.SetActive(true);
        }

        // Clears the current model, the cached assets and the load flags, so ResReadyNotify starts
        // counting from none before the new loads are requested.
        DestroyModel();

        PBWarriorConf pbWarrior = App.Instance.configMgr.GetWarriorConf(Info.mSoldierID, 0);

        App.Instance.ResMgr.GetAsset(pbWarrior.model + ".prefab", pbWarrior.model + ".prefab", new ResListener(OnLoadMeshPrefab, string.Empty));
        // The texture cache key uses only the first 13 characters of the texture name, so that
        // name must be at least 13 characters long or Substring throws.
        string iconName = pbWarrior.texture.Substring(0, 13);
        App.Instance.ResMgr.GetAsset(pbWarrior.texture + ".png", iconName + "_tex", new ResListener(OnLoadTexture, string.Empty));
        // The animation prefab name is the model name cut at its last underscore: a model named
        // abc_01 loads abc_ani.prefab, and a name with no underscore makes Substring throw.
        string tempName = pbWarrior.model.Substring(0, pbWarrior.model.LastIndexOf("_"));
        App.Instance.ResMgr.GetAsset(tempName + "_ani.prefab", tempName + "_ani.prefab", new ResListener(OnLoadAniPrefab, string.Empty));
    }

    void DestroyModel()
    {
        if (mHumanObj != null)
        {
            DestroyImmediate(mHumanObj);
            mHumanObj = null;
        }
        mMeshPrefab = null;
        mAniPrefab = null;
        mTexture = null;
        mLoadMeshPrefab = false;
        mLoadTexture = false;
        mLoadAni = false;
    }

    void OnClick()
    {
        // A locked soldier only shows a toast with the same unlock-level text as its lock label,
        // and no message is sent.
        if (!Info.mCanDrafted)
        {
            string str = App.Instance.TextMgr.GetMutiText("text_187");
            str = str.Replace("{0}", (Info.mLockLevel + 1).ToString());
            UICommon.ShowToast(str);
            return;
        }

        SoldierItemMsg msg = new SoldierItemMsg("SoldierItemMsg");
        msg.Soldier = Info;
        App.Instance.GUIFrameMgr.MsgMgr.SendMsg(msg);
    }

    void OnPress(bool pressDown)
    {
        mPressDown = pressDown;
    }

    #region LoadResource
    void OnLoadMeshPrefab(Object obj, string guid)
    {
        // A null asset returns without setting the flag, so ResReadyNotify is not called and this
        // round of loads builds no model.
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
        // If the item is inactive when an asset arrives, all flags are cleared and nothing is
        // built. Each later callback sets only its own flag, so no model appears until
        // InitSoldierItem requests all three assets again.
        if(!gameObject.activeSelf)
        {
            mLoadMeshPrefab = false;
            mLoadTexture = false;
            mLoadAni = false;
            return;
        }
        // The root is turned to face 180 degrees on every call; once the model is built, the
        // configured uiDirection replaces that angle.
        SoldierRoot.transform.rotation = Quaternion.Euler(0, 180, 0); // for set the model angle
        // The model is instantiated only when mesh, texture and animation are all loaded; it is
        // placed at the root's origin with no local rotation.
        if (mLoadMeshPrefab && mLoadTexture && mLoadAni)
        {
            mHumanObj = GameObject.Instantiate(mMeshPrefab) as GameObject;
            mHumanObj.transform.parent = SoldierRoot.transform;
            mHumanObj.transform.localPosition = Vector3.zero;
            mHumanObj.transform.localRotation = Quaternion.identity;

            CharacterLoader.CopyAnimation(mHumanObj, mAniPrefab, "idle");

            Texture tex = (Object)mTexture as Texture;
            SkinnedMeshRenderer mesh = mHumanObj.GetComponentInChildren<SkinnedMeshRenderer>();
            if ((null != mesh))
            {
                meshMaterial = mesh.material;
                // Locked soldiers use the gray shader and others use Diffuse; both get the loaded
                // texture and the same render queue.
                if (!Info.mCanDrafted)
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
            PBWarriorConf pbWarrior = App.Instance.configMgr.GetWarriorConf(Info.mSoldierID, 0);

            Vector3 scale = mHumanObj.transform.localScale;
            // The config's uiSize scales the prefab's own scale: a scale of 1 with a uiSize of 1.5
            // gives 1.5 on each axis.
            scale *= pbWarrior.uiSize;
            mHumanObj.transform.localScale = scale;

            SoldierRoot.transform.rotation = Quaternion.Euler(0, pbWarrior.uiDirection, 0); // for set the model angle
            Logger.Log(" *********************** ResReadyNotify *********************** ");
        }
    }
    #endregion
}
