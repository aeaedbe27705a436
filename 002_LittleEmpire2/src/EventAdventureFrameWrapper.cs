/*
 * Builds a three-card event selection screen, one card per event type 1 to 3. RefreshUI fills each
 * card's name and opening-time labels, switches its available or locked visuals, and picks a hero
 * or warrior config to show as a 3D model. For each card, LoadHeroResource starts three
 * asynchronous asset loads: model prefab, texture and animation. Each callback stores its part in
 * that card's piece slot and calls OnResourcePieceReady. RefreshUI clears the slots and anchor
 * children before loading, so parts and models from an earlier refresh are not reused. Entry
 * buttons 0 to 2 map to types 1 to 3 and either open the level-info frame or show the event's
 * description.
 */
using System.Linq;
using LittleEmpire2.UnityEx;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;

public class EventAdventureFrameWrapper : MonoBehaviour
{
    private const int PIECE_COUNT = 1;
    /// <summary>
    /// Sizes m_PieceArray and bounds the type loop in RefreshUI; ClearPieceArray clears exactly
    /// slots 0 to 2, which matches this value of 3.
    /// </summary>
    private const int CARD_NUMBER = 3;
    /// <summary>
    /// Multiplies the config's uiSize, so at 1.0 the configured size is used unchanged.
    /// </summary>
    private const float MODEL_SCALE = 1.0f;

    /// <summary>
    /// These arrays are indexed by card position 0 to 2, which is the event type minus one, so each
    /// needs at least CARD_NUMBER entries.
    /// </summary>
    public UILabel[] NameLabels;
    public UILabel[] OpenTimeLabels;
    public GameObject[] OpenMarkObjs;
    public Transform[] HeroAnchors;
    public GameObject[] EdgeActiveObjs;
    public GameObject[] EdgeInactiveObjs;


    private static System.Action<Transform> m_ClearChild;
    private static LittleEmpire2.GameLogic.UI.DialogEventHandler m_DialogEventHandler;
    /// <summary>
    /// One slot per card, collecting the model, texture and animation parts as their loads finish,
    /// in any order.
    /// </summary>
    private LittleEmpire2.GameLogic.UI.FrameAssistantScript.ResourcePieces[] m_PieceArray = new LittleEmpire2.GameLogic.UI.FrameAssistantScript.ResourcePieces[CARD_NUMBER];

    /// <summary>
    /// Clear the piece array
    /// </summary>
    private void ClearPieceArray()
    {
        // Nulling the slots makes EnsurePieceItemForIndex create fresh pieces, so parts loaded by
        // an earlier refresh are not combined with new ones.
        m_PieceArray[0] = m_PieceArray[0 + 1] = m_PieceArray[0 + 2] = null;
    }

    /// <summary>
    /// Get or instantiate piece item of a certain index
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private LittleEmpire2.GameLogic.UI.FrameAssistantScript.ResourcePieces EnsurePieceItemForIndex(int index)
    {
        // The first of the three callbacks to finish for an index creates the piece, and the later
        // ones fill the same object.
        return m_PieceArray[index] ?? (m_PieceArray[index] = new LittleEmpire2.GameLogic.UI.FrameAssistantScript.ResourcePieces());
    }

    /// <summary>
    /// When a resource finished loading
    /// </summary>
    private void OnResourcePieceReady(int index, float heroSize, float heroDirection, bool isAvailable)
    {
        // Never null here, because every caller runs EnsurePieceItemForIndex for this index first.
        var piece = m_PieceArray[index];

        // Called after each of the three loads, so the model is built only once IsValid
        // reports all parts present.
        if (piece.IsValid)
        {
            // Spawned at the origin, turned about Y by the config's uiDirection in degrees, and
            // then moved under the anchor.
            var target = (GameObject)Object.Instantiate(piece.boneObject, Vector3.zero, Quaternion.Euler(0, heroDirection, 0));

            // The layer is set on the whole hierarchy, so child meshes share it too.
            target.SetLayerRecursively(LayerMask.NameToLayer("GUI"));

            // Parent is set before scaling, since setting it keeps the world scale; the scale set
            // next is then the local scale under the anchor.
            target.transform.parent = HeroAnchors[index];
            target.transform.localScale = Vector3.one * heroSize * MODEL_SCALE;
            target.transform.localPosition = new Vector3(0f, 0f, -80f);

            // If the loaded asset is not a Texture, the as-cast gives null and the material gets
            // no main texture.
            var t1 = piece.textureObject as Texture;
            var smr = target.GetComponentInChildren<SkinnedMeshRenderer>();
            if (smr != null)
            {
                // Unavailable events show the hero grayed out.
                smr.material.shader = Shader.Find(isAvailable ? "Diffuse" : "Custom/GrayColor");
                smr.material.mainTexture = t1;
                // A white tint leaves the texture's colours unchanged.
                smr.material.SetColor("_Color", new Color(1, 1, 1));
            }
           LittleEmpire2.GameLogic.LogicObjs.CharacterLoader.CopyAnimation(target, (Object)piece.animationObject, "idle");
            target.SetActive(true);
        }
    }

    /// <summary>
    /// Refresh the UI
    /// </summary>
    public void RefreshUI()
    {
        ClearPieceArray();
        // Destroys the models placed by the previous refresh before new ones load.
        HeroAnchors.ToList().ForEach(h => h.gameObject.RemoveAllChildren());
        // Types are 1-based and cards 0-based; for example, type 3 fills card nIndex 2.
        for (int i = 1; i <= CARD_NUMBER; ++i)
        {
            var config = App.Instance.configMgr.EventInstanceConfigManager.GetConfig(i);
            if (config != null)
            {
                int nIndex = i - 1;
                NameLabels[nIndex].text = App.Instance.TextMgr.GetMutiText(config.nameId);
                OpenTimeLabels[nIndex].text = App.Instance.TextMgr.GetMutiText(config.openTimeTextId);
                var dataEventAdventure = (LittleEmpire2.GameLogic.DataSystem.DataSysEventAdventure)App.Instance.DataSysMgr.GetDataSys(DataSysID.EventAdventure);
                // When available, the open mark and active edge are shown; when locked, the
                // opening-time label and inactive edge are shown instead.
                bool bAvailable = dataEventAdventure.IsTypeAvailable(i);

                OpenTimeLabels[nIndex].gameObject.SetActive(!bAvailable);
                OpenMarkObjs[nIndex].gameObject.SetActive(bAvailable);

                EdgeActiveObjs[nIndex].SetActive(bAvailable);
                EdgeInactiveObjs[nIndex].SetActive(!bAvailable);

                string heroModel = null;
                string heroTexture = null;
                float heroSize = 1; //Default hero size is 1.
                float heroDirection = 0;
                // The hero config is tried first, then the warrior config for the same gid; if
                // neither exists, the names stay null and a warning is logged below.
                var conf = App.Instance.configMgr.GetHeroConf(config.gid);
                if (conf != null)
                {
                    heroModel = conf.model;
                    heroTexture = conf.texture;
                    heroSize = conf.uiSize;
                    heroDirection = conf.uiDirection;
                }
                else
                {
                    var conf2 = App.Instance.configMgr.GetWarriorConf(config.gid, 0);
                    if (conf2 != null)
                    {
                        heroModel = conf2.model;
                        heroTexture = conf2.texture;
                        heroSize = conf2.uiSize;
                        heroDirection = conf2.uiDirection;
                    }
                }

                if (heroModel != null && heroTexture != null)
                {
                    LoadHeroResource(nIndex, heroModel, heroTexture, heroSize, heroDirection, bAvailable);
                }
                else
                {
                    Logger.LogWarning("Failed to load model config of NPC GID: " + config.gid);
                }
            }
            else
            {
                Logger.LogWarning("Failed to load event instance config of type: " + i);
            }
        }
    }

    /// <summary>
    /// Load resource to display
    /// </summary>
    private void LoadHeroResource(int index, string modelName, string textureName, float heroSize, float heroDirection, bool isAvaliable)
    {
        // Download actual model prefab
        App.Instance.ResMgr.GetAsset(modelName + ".prefab", modelName + ".prefab",
            new LittleEmpire2.Base.ResMgr.ResListener((obj, url) =>
            {
                EnsurePieceItemForIndex(index).boneObject = (UnityEngine.Object)obj;
                OnResourcePieceReady(index, heroSize, heroDirection, isAvaliable);
            }, string.Empty));

        // The texture's cache key is its first 13 characters plus "_tex", so a texture name
        // shorter than 13 characters makes Substring throw.
        string strTextureRawNamePointPos = textureName.Substring(0, 13);

        // Download actual texture
        App.Instance.ResMgr.GetAsset(textureName + ".png", strTextureRawNamePointPos + "_tex",
            new LittleEmpire2.Base.ResMgr.ResListener((obj, url) =>
            {
                EnsurePieceItemForIndex(index).textureObject = (UnityEngine.Object)obj;
                OnResourcePieceReady(index, heroSize, heroDirection, isAvaliable);
            }, string.Empty));



        //Download animation
        string strAnimationRawName = modelName.Substring(0, modelName.LastIndexOf("_"));

        App.Instance.ResMgr.GetAsset(strAnimationRawName + "_ani.prefab", strAnimationRawName + "_ani.prefab",
            new LittleEmpire2.Base.ResMgr.ResListener((obj, url) =>
            {
                EnsurePieceItemForIndex(index).animationObject = (UnityEngine.Object)obj;
                OnResourcePieceReady(index, heroSize, heroDirection, isAvaliable);
            }, string.Empty));

    }

    /// <summary>
    /// When the frame becomes active, refresh data and update UI.
    /// </summary>
    private void OnFrameActive()
    {
        RefreshUI();
    }

    /// <summary>
    /// Per-card button handlers, each forwarding a fixed card index.
    /// </summary>
    public void OnEntryButton0()
    {
        OnEntryButton(0);
    }

    public void OnEntryButton1()
    {
        OnEntryButton(1);
    }

    public void OnEntryButton2() {
        OnEntryButton(2);
    }


    public void OnEntryButton(int buttonIndex)
    {
        Logger.Log("Entry Button #" + buttonIndex + " is clicked.");

        // Card index to event type; for example, button 0 is type 1.
        int type = buttonIndex + 1;
        var config = App.Instance.configMgr.EventInstanceConfigManager.GetConfig(type);
        var dataEventAdventure = (LittleEmpire2.GameLogic.DataSystem.DataSysEventAdventure)App.Instance.DataSysMgr.GetDataSys(DataSysID.EventAdventure);
        if (dataEventAdventure.IsTypeAvailable(type))
        {
            // The chosen type is stored on the level-info frame instance before that frame is
            // activated.
            var eat = (LittleEmpire2.GameLogic.UI.LogicFrame.EventAdventureLevelInfoFrame)App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.EventAdventureLevelInfo);
            eat.eqType = buttonIndex + 1;
            App.Instance.GUIFrameMgr.Active(GUIFrameID.EventAdventureLevelInfo);
        }
        else
        {
            // A locked event shows its description instead, with literal backslash-n sequences
            // turned into real line breaks.
            LittleEmpire2.GameLogic.UI.UICommon.ShowCommonDlg(App.Instance.TextMgr.GetMutiText(config.descriptionId).Replace("\\n", "\n"), (bool bfalse) => { }, true);
        }
    }
}
