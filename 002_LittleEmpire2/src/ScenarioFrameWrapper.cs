/*
 * Plays a scripted dialogue scene. StartScenario resets the subtitle UI and slide anchors, then
 * LoadResources requests a model, texture and animation for every line and counts the pending
 * loads. When all pieces for a line arrive, OnResourcePiecesReady builds a hidden hero model on
 * the left or right anchor, and when the count reaches zero the group-1 tweens fade the frame in.
 * The next OnFadeInOutFinish starts ScenarioCoroutine, which walks the lines, slides the speaking
 * side in, types the text and waits for OnTouchOnScreen between lines. At the end, or on skip,
 * isFinishingScenario is set before the fade-out, so the following OnFadeInOutFinish closes the
 * frame instead.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.Base.ResMgr;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.UnityEx;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.UI.FrameAssistantScript;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.UI;

public class ScenarioFrameWrapper : MonoBehaviour
{
    /// <summary>
    /// Compared against a line's ActionType; a value of 1 means the line plays no extra animation.
    /// </summary>
    private const int IDLE_SEQ_INDEX = 1;
    private const int IDLE_INDEX = 1;
    private const int ATTACK_INDEX = 2;
    private const int INVALID_INDEX = -1;
    /// <summary>
    /// Scales a label's DoneTime in GetCurrentLineWholeTextDuration.
    /// </summary>
    private const float WHOLE_TEXT_WAIT_FACTOR = 0.8f;

    public GameObject[] NPCSubtitleGroups;
    public UILabel[] NPCTitleLabels;
    public TypewritterLabelEffect[] NPCLabelEffects;
	public GameObject[] IndicatorObjs;
    public Transform NPCLeftAnchor;
    public Transform NPCRightAnchor;

    /// <summary>
    /// Shared by all instances: maps ActionType values to clip names, holding only key 1 ("idle")
    /// and key 2 ("attack").
    /// </summary>
    private static readonly Dictionary<int, string> animationsDic = new Dictionary<int, string>();

    private ScenarioConfig mScenarioConfig;
    /// <summary>
    /// When set, the next OnFadeInOutFinish closes the frame instead of starting the dialogue; the
    /// coroutine's end and OnSkipBtn set it, and the fade-in and OnDisable clear it.
    /// </summary>
    private bool isFinishingScenario = false;

    // While is hiding
    private int mNPCsLoadingCount = 0;
    /// <summary>
    /// Side in use for subtitles and label effects: 0 is left, 1 is right, and -1 means no line has
    /// been shown yet in this run.
    /// </summary>
    private int mCurrentAnchorIndex = 0;

    // While is showing
    private bool mIsDialogDone = false;
    /// <summary>
    /// Set by OnTouchOnScreen once a line is fully typed; the coroutine clears it right before
    /// waiting, so earlier taps do not skip the next line.
    /// </summary>
    private bool mNextMsgReceived = false;
    /// <summary>
    /// Guards ScenarioCoroutine, so a second start while a run is in progress does nothing.
    /// </summary>
    private bool mIsPlaying = false;

    /// <summary>
    /// The hero model that stays visible and animated for the current line; EnableTalker sets it.
    /// </summary>
    private GameObject mCurrentTalker = null;

    /// <summary>
    /// Keyed by 1-based line index; gathers the three asynchronously loaded assets for that line.
    /// </summary>
    private readonly SortedList<int, ResourcePieces> mPiecesDic = new SortedList<int, ResourcePieces>();
    /// <summary>
    /// Keyed by the line's Sequence, which EnableTalker matches to pick the talker.
    /// </summary>
    private readonly SortedList<int, GameObject> mNPCObjDic = new SortedList<int, GameObject>();

    /// <summary>
    /// Index 0 is the tween on the left anchor's parent and index 1 the one on the right's,
    /// matching the side numbers used for subtitle groups.
    /// </summary>
    private List<UITweener> mHeroAnchorsAnimationsList = new List<UITweener>();
    /// <summary>
    /// Each anchor's starting local x, recorded in Awake and used as the slide-in start position.
    /// </summary>
    private List<float> mHeroAnchorsOffsetList = new List<float>();
    /// <summary>
    /// Side currently slid in, or -1 when none is.
    /// </summary>
    private int mHeroAnchorIndex = INVALID_INDEX;
    /// <summary>
    /// Title shown on player lines; LoadResources fills it from the first suitable hero.
    /// </summary>
    private string playerHeroName = string.Empty;

    static ScenarioFrameWrapper()
    {
        animationsDic[IDLE_INDEX] = "idle";
        animationsDic[ATTACK_INDEX] = "attack";
    }

    /// <summary>
    /// Builds the lists that ResetHeroAnchorPos walks; Unity runs Awake before the first OnEnable,
    /// so the lists are filled before the first reset.
    /// </summary>
    void Awake()
    {
        mHeroAnchorsAnimationsList.Add(NPCLeftAnchor.parent.GetComponent<UITweener>());
        mHeroAnchorsAnimationsList.Add(NPCRightAnchor.parent.GetComponent<UITweener>());

        mHeroAnchorsOffsetList.Add((mHeroAnchorsAnimationsList[0]).transform.localPosition.x);
        mHeroAnchorsOffsetList.Add((mHeroAnchorsAnimationsList[1]).transform.localPosition.x);

        mIsPlaying = false;
    }

    void OnEnable()
    {
        ResetHeroAnchorPos();
    }

    void OnDisable()
    {
        ResetHeroAnchorPos();

        // Usually, this is because of 
        // 1. End Scenario; or
        // 2. Scenario is playing, and player switches to player info frame.
        // In such a case, we should switch back to original frame.
        isFinishingScenario = false;
        mIsPlaying = false;
        if (mScenarioConfig != null)
        {
            StartFadeOutAnimation();
        }
    }
    
    /// <summary>
    /// Rewinds each slide tween and plays it backwards, then puts x back at the recorded offset
    /// while keeping the current y and z, and marks no side as slid in.
    /// </summary>
    private void ResetHeroAnchorPos()
    {
        for (int i = 0; i < mHeroAnchorsAnimationsList.Count; ++ i)
        {
            Vector3 curPos = mHeroAnchorsAnimationsList[i].transform.localPosition;
            mHeroAnchorsAnimationsList[i].ResetToBeginning();
            mHeroAnchorsAnimationsList[i].PlayReverse();
            mHeroAnchorsAnimationsList[i].transform.localPosition = new Vector3(mHeroAnchorsOffsetList[i], curPos.y, curPos.z);
        }
        mHeroAnchorIndex = INVALID_INDEX;
    }

    // Called by outside
    public void StartScenario(ScenarioConfig config)
    {
        // Entry point for a new scene: UI left from a previous scene is cleared here, and the
        // dialogue itself only starts once the loads and the fade-in complete.
        mScenarioConfig = config;

        playerHeroName = string.Empty;

        mCurrentTalker = null;

		foreach (TypewritterLabelEffect iEffect in NPCLabelEffects)
			iEffect.Reset();

        foreach (UILabel iLabel in NPCTitleLabels)
            iLabel.text = string.Empty;

        foreach (GameObject iGroup in NPCSubtitleGroups)
            iGroup.gameObject.SetActive(false);
		
		SetIndicatorsActive(false);
		
        ResetHeroAnchorPos();
        LoadResources();
    }

    private void StartFadeInAnimation()
    {
        isFinishingScenario = false;
        // Only tweens in group 1 make up the frame's fade; tweens in other groups are left alone.
        List<UITweener> uiList = TransformExtensions.GetAllComponentsInChildren<UITweener>(transform).ToList();
        uiList.Where((x) => x.tweenGroup == 1).ToList().ForEach((x) => { x.PlayForward(); });
    }
    
    private void StartFadeOutAnimation()
    {
        List<UITweener> uiList = TransformExtensions.GetAllComponentsInChildren<UITweener>(transform).ToList();
        uiList.Where((x) => x.tweenGroup == 1).ToList().ForEach((x) => { x.PlayReverse(); });
    }

    /// <summary>
    /// Skipping clears the current line, slides the hero out and fades out with isFinishingScenario
    /// set, so the end of that fade closes the frame.
    /// </summary>
    private void OnSkipBtn()
    {
        // Clears the text on the current anchor, if a line has been shown.
        if (mCurrentAnchorIndex != INVALID_INDEX)
        {
            NPCLabelEffects[mCurrentAnchorIndex].ShowText(string.Empty, null);
        }

        if (mHeroAnchorIndex != INVALID_INDEX)
        {
            mHeroAnchorsAnimationsList[mHeroAnchorIndex].PlayReverse();
        }

        isFinishingScenario = true;

        StartFadeOutAnimation();
    }

    /// <summary>
    /// Handles the end of either fade. After a finishing fade-out it closes the frame; otherwise it
    /// starts the dialogue, but only while the object is active, because Unity cannot start a
    /// coroutine on an inactive GameObject.
    /// </summary>
    public void OnFadeInOutFinish()
    {
 		if (isFinishingScenario)
        {
            FinishScenario();
            return;
        }

        // Called only on first time scenario shows.
        if (gameObject.activeInHierarchy)
            StartCoroutine(ScenarioCoroutine());
    }

    /// <summary>
    /// Closes through the Scenario frame's own close handler, looked up from the frame manager.
    /// </summary>
    private void FinishScenario()
    {
        ScenarioFrame frame = (ScenarioFrame)App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.Scenario);
        frame.OnCloseBtn(null);
    }

    private void LoadResources()
    {
        // Removes models left from a previous scene before new ones are built.
        NPCLeftAnchor.gameObject.RemoveAllChildren();
        NPCRightAnchor.gameObject.RemoveAllChildren();
        mPiecesDic.Clear();
        mNPCObjDic.Clear();

        mNPCsLoadingCount = 0;
        // Reads Lines with keys 1 through Count. Every line, NPC or player, adds one pending load,
        // so three lines give a count of 3 that must fall to 0 before the fade-in.
        for (int i = 1; i <= mScenarioConfig.Lines.Count; ++ i)
        {
            ScenarioLineConfig line = mScenarioConfig.Lines[i];
            if (line.Interlocutor != PBScenarioConf.PBInterlocutorType.TYPE_PLAYER)
            {
                mNPCsLoadingCount ++;
                // NPC lines use the model and texture named on the line itself; the speaker's
                // warrior config only supplies placement.
                PBWarriorConf conf = App.Instance.configMgr.GetWarriorConf(line.Speaker, 0);
                LoadHeroResource(i, line.Model, line.Texture, line, conf);
            }
            else
            {
                // Player lines show the player's own hero, so that hero's model, texture and name
                // are used.
                PBWarriorConf conf = QueryFirstSuitableHero();
                playerHeroName = App.Instance.TextMgr.GetMutiText(conf.nameId);

                Logger.Log("#" + i + "Loading player resource, model: " + conf.model + ", texture: " + conf.texture);
                mNPCsLoadingCount++;
                LoadHeroResource(i, conf.model, conf.texture, line, conf);
            }
        }

        // With no lines, OnResourcePiecesReady is never called, so the fade-in starts here.
        if (mNPCsLoadingCount == 0)
        {
            StartFadeInAnimation();
        }

    }

    /// <summary>
    /// Takes the first hero in the position-sorted dictionary whose state is WS_ARMY; if none is,
    /// it falls back to the first hero in that order.
    /// </summary>
    private PBWarriorConf QueryFirstSuitableHero()
    {
        DataSysWarrior sysWarrior = (DataSysWarrior)App.Instance.DataSysMgr.GetDataSys(DataSysID.Warrior);
        PBWarriorConf playerHeroConf = null;
        foreach (PBViewHero hero in sysWarrior.GetHeroPosSortedDic().Values)
        {
            if (hero.heroState == (int)PBWarriorState.WS_ARMY)
            {
                playerHeroConf = App.Instance.configMgr.GetHeroConf(hero.id);
                break;
            }
        }

        if (playerHeroConf == null)
        {
            PBViewHero theHero = sysWarrior.GetHeroPosSortedDic().First().Value;
            if (theHero != null) playerHeroConf = App.Instance.configMgr.GetHeroConf(theHero.id);
            else Logger.LogWarning("No hero found for current player.");
        }

        return playerHeroConf;
    }

    /// <summary>
    /// Fires three asset requests for one line. Each callback stores its asset in the line's
    /// ResourcePieces and calls OnResourcePiecesReady, so the code does not depend on the order the
    /// callbacks arrive in.
    /// </summary>
    private void LoadHeroResource(int which, string model, string texture, ScenarioLineConfig line, PBWarriorConf conf)
    {
        App.Instance.ResMgr.GetAsset(model + ".prefab", model + ".prefab", 
            new ResListener((obj, url) => { EnsurePieceItemForIndex(which).boneObject = obj; OnResourcePiecesReady(which, line, conf); }, string.Empty));

        // The texture's cache key is its first 13 characters plus "_tex", so texture names must be
        // at least 13 characters long.
        string texName = texture.Substring(0, 13);
        App.Instance.ResMgr.GetAsset(texture + ".png", texName + "_tex",
            new ResListener((obj, url) => { EnsurePieceItemForIndex(which).textureObject = obj; OnResourcePiecesReady(which, line, conf); }, string.Empty));

        // The animation prefab name is the model name up to its last underscore plus "_ani". For
        // example, model "orc_chief_02" gives "orc_chief_ani.prefab", so the model name must
        // contain an underscore.
        string animationName = model.Substring(0, model.LastIndexOf('_'));
        App.Instance.ResMgr.GetAsset(animationName + "_ani.prefab", animationName + "_ani.prefab",
            new ResListener((asset, url) =>
            {
                EnsurePieceItemForIndex(which).animationObject = asset;
                OnResourcePiecesReady(which, line, conf);
            }, string.Empty));
    }

    /// <summary>
    /// Creates the line's entry on first use, so whichever asset arrives first sets it up.
    /// </summary>
    private ResourcePieces EnsurePieceItemForIndex(int index)
    {
        if (!mPiecesDic.ContainsKey(index)) mPiecesDic[index] = new ResourcePieces();
        return mPiecesDic[index];
    }

    private void OnResourcePiecesReady(int which, ScenarioLineConfig line, PBWarriorConf conf)
    {
        ResourcePieces pieces = mPiecesDic[which];
        // Nothing is built until pieces.IsValid reports the entry complete; earlier callbacks for
        // the line do nothing.
        if (pieces.IsValid)
        {
            GameObject heroObj = (GameObject)GameObject.Instantiate(pieces.boneObject);
            heroObj.SetLayerRecursively(LayerMask.NameToLayer("GUI"));

            Logger.Log("NPC #" + which + ", model: " + line.Model + ", type: " + line.Interlocutor);

            Vector3 pos; Quaternion quart; Vector3 scale;
            // Without a warrior config, the model sits at the anchor with no offset, extra
            // rotation or scaling.
            if (conf != null)
            { 
                pos = new Vector3(conf.dialogPosX, conf.dialogPosY, conf.dialogPosZ);
                quart = Quaternion.Euler(conf.dialogRotX, conf.dialogRotY, conf.dialogRotZ);
                scale = new Vector3(conf.dialogScale, conf.dialogScale, conf.dialogScale);
            }
            else
            {
                pos = Vector3.zero;
                quart = Quaternion.identity;
                scale = Vector3.one;
            }

            // NPCs go on the right anchor, mirrored: the x offset, the yaw and the x scale are all
            // negated. For example, dialogPosX 30 places the model at x -30, and z becomes -80
            // plus dialogPosZ.
            if (line.Interlocutor == PBScenarioConf.PBInterlocutorType.TYPE_NPC)
            {
                pos.x = -pos.x;

                Vector3 euler = quart.eulerAngles;
                euler.y = -euler.y;
                quart = Quaternion.Euler(euler);

                // Lhs of model rotated in rote xml rotation.
                heroObj.transform.localScale = new Vector3(-scale.x, scale.y, -scale.z);
                heroObj.transform.localRotation = Quaternion.Euler(heroObj.transform.localEulerAngles + quart.eulerAngles);

                heroObj.transform.parent = NPCRightAnchor.transform;
                heroObj.transform.localPosition = new Vector3(0, 0, -80) + pos;
            }
            else
            {
                // Model rotated with rote xml rotation
                heroObj.transform.localScale = new Vector3(scale.x, scale.y, -scale.z);
                heroObj.transform.localRotation = Quaternion.Euler(heroObj.transform.localEulerAngles + quart.eulerAngles);

                // Every other interlocutor type, including the player, goes on the left anchor
                // without mirroring in x.
                heroObj.transform.parent = NPCLeftAnchor.transform;
                heroObj.transform.localPosition = new Vector3(0, 0, -80) + pos;
            }

            // Keyed by Sequence, not line index, so a later line with the same Sequence replaces
            // the earlier model here.
            mNPCObjDic[line.Sequence] = heroObj;       

            Texture converted = (Texture)pieces.textureObject;
            SkinnedMeshRenderer comp = heroObj.GetComponentInChildren<SkinnedMeshRenderer>();
            if (comp != null)
            {
                // The material is changed only in the battle and building states. In any other
                // state the model keeps its prefab material.
                if (App.Instance.GameStateMgr.CurrentState is Battle3DState) {
                    comp.material.shader = Shader.Find("Diffuse");
                    comp.material.mainTexture = converted;
                    comp.material.SetColor("_Color", new Color(1f, 1f, 1f));
                } else if (App.Instance.GameStateMgr.CurrentState is BuildingState) {
                    comp.material.shader = Shader.Find("Self-Illumin/Diffuse");
                    comp.material.mainTexture = converted;
                    comp.material.SetColor("_Color", new Color(0.6f, 0.6f, 0.6f));
                }
            }

            // Split animations.
            Animation modelAni = CharacterLoader.CopyAnimation(heroObj, pieces.animationObject, animationsDic[IDLE_INDEX]);
            // The attack clip, or "attack01" when there is no "attack" clip, is set to Clamp so it
            // does not loop.
            if (modelAni[animationsDic[ATTACK_INDEX]] != null) {
                modelAni[animationsDic[ATTACK_INDEX]].wrapMode = WrapMode.Clamp;
            }
            else if(modelAni["attack01"] != null) {
                modelAni["attack01"].wrapMode = WrapMode.Clamp;
            }
            // Models start hidden; EnableTalker shows the one for the current line.
            heroObj.SetActive(false);

            // Only the last model built brings the count to zero and starts the fade-in.
            mNPCsLoadingCount--;
            if (mNPCsLoadingCount == 0)
            {
                StartFadeInAnimation();
            }
        }
    }

    /// <summary>
    /// Hides the previous subtitle group, if any, and shows the one for the given side; repeating
    /// the same side changes nothing.
    /// </summary>
    private void SetAnchorIndex(int anchor)
    {
        if (mCurrentAnchorIndex != anchor)
        {
			if( mCurrentAnchorIndex != INVALID_INDEX )
	            NPCSubtitleGroups[mCurrentAnchorIndex].gameObject.SetActive(false);
            NPCSubtitleGroups[anchor].gameObject.SetActive(true);
            mCurrentAnchorIndex = anchor;
        }
    }
    
    private void SetIndicatorsActive(bool active)
    {
        foreach (var iIndicator in IndicatorObjs)
            iIndicator.SetActive(active);
    }

    /// <summary>
    /// Runs the lines in order, one iteration per line, pausing for the typing to finish and then
    /// for a tap.
    /// </summary>
    private IEnumerator ScenarioCoroutine()
    {
        if (!mIsPlaying) 
        {
            mIsPlaying = true;
            mCurrentAnchorIndex = INVALID_INDEX;
            for (int i = 1; i <= mScenarioConfig.Lines.Count; ++ i)
            {

                ScenarioLineConfig line = mScenarioConfig.Lines[i];
                // NPC lines use side 1 (right anchor and subtitle group); every other type uses
                // side 0 (left).
                var interlocuter = line.Interlocutor == PBScenarioConf.PBInterlocutorType.TYPE_NPC ? 1 : 0;
                NPCTitleLabels[interlocuter].text = string.Empty;
                SetAnchorIndex(interlocuter);
               
                NPCLabelEffects[mCurrentAnchorIndex].Reset();
                SwitchInHero(mCurrentAnchorIndex, line.Sequence);

                // Waits one frame before filling the title label.
                yield return null;

                if (line.Interlocutor == PBScenarioConf.PBInterlocutorType.TYPE_PLAYER)
                    NPCTitleLabels[mCurrentAnchorIndex].text = playerHeroName + ":";
                else 
                    NPCTitleLabels[mCurrentAnchorIndex].text = string.IsNullOrEmpty(line.SpeakerName) ?
                        string.Empty :
                        App.Instance.TextMgr.GetMutiText(line.SpeakerName) + ":";

                // Half-second pause before the other models are hidden and the text starts.
                yield return new WaitForSeconds(0.5f);

                // Hides every model except the current talker, including the one on the side that
                // just slid out.
                DisableInactiveTalker();

                // Non-idle lines play the clip named for their ActionType in animationsDic,
                // falling back to "attack01", and queue idle to follow once it ends.
                if (line.ActionType != IDLE_SEQ_INDEX && mCurrentTalker != null)
                {
                    Logger.Log("Start playing non-idle animation: " + animationsDic[line.ActionType]);

                    Animation ani = mCurrentTalker.GetComponent<Animation>();
                    if (ani[animationsDic[line.ActionType]] != null)
                    {
                        ani.Play(animationsDic[line.ActionType]);
                    }
                    else if (ani["attack01"] != null)
                    {
                        ani.Play("attack01");
                    }
                    ani.PlayQueued(animationsDic[IDLE_INDEX]);
                }

                // Cleared before the text starts; the typewriter's completion callback sets it,
                // and the loop polls it every 0.1 seconds.
                mIsDialogDone = false;
                NPCLabelEffects[mCurrentAnchorIndex].ShowText(
                    App.Instance.TextMgr.GetMutiText(line.Text),
                    () => 
                    { 
                        Logger.Log("Line done callback.");
                        mIsDialogDone = true; 
                    });

                while(!mIsDialogDone)
                    yield return new WaitForSeconds(0.1f);
				
				SetIndicatorsActive(true);

                // Cleared only after the text is done and the indicators show, so taps made
                // earlier do not count as a request for the next line.
                mNextMsgReceived = false;
                while (!mNextMsgReceived)
                    yield return new WaitForSeconds(0.1f);
				
				SetIndicatorsActive(false);
            }

            // After the last line, the last used side's text and title are cleared.
            if (mCurrentAnchorIndex != INVALID_INDEX)
            {
                NPCLabelEffects[mCurrentAnchorIndex].Reset();
                NPCTitleLabels[mCurrentAnchorIndex].text = string.Empty;
            }
            // Set before the fade-out so that the end of that fade closes the frame.
            isFinishingScenario = true;

            // Index -1 slides the current hero out and clears mCurrentTalker.
            SwitchInHero(INVALID_INDEX, 0);
            StartFadeOutAnimation();
            mIsPlaying = false;
        }
    }

    /// <summary>
    /// Returns 80% of the current label's DoneTime, but at least 1.3 seconds, or 0 when no side is
    /// in use. For example, DoneTime 2 gives 1.6 and DoneTime 1 gives 1.3.
    /// </summary>
    private float GetCurrentLineWholeTextDuration()
    {
        float time = 0;
        if (mCurrentAnchorIndex != INVALID_INDEX)
        time = Mathf.Max((NPCLabelEffects[mCurrentAnchorIndex].DoneTime * WHOLE_TEXT_WAIT_FACTOR), 1.3f);
        else
        time = 0;

        return time;
    }

    /// <summary>
    /// A tap while the text is still typing jumps it to the end; a tap after that, or before any
    /// side is shown, signals the next line.
    /// </summary>
    public void OnTouchOnScreen()
    {
        if (mCurrentAnchorIndex != INVALID_INDEX && !NPCLabelEffects[mCurrentAnchorIndex].IsDone())
        {
            NPCLabelEffects[mCurrentAnchorIndex].JumpToEnd();
        }
        else
            mNextMsgReceived = true;
    }

    /// <summary>
    /// Shows the model whose key equals seqIndex and makes it the talker, and restarts idle on
    /// every model, hidden ones included.
    /// </summary>
    private void EnableTalker(int seqIndex)
    {
        Logger.Log("Enable Talker, Seq: " + seqIndex);
        foreach (var kvp in mNPCObjDic)
        {
            if (kvp.Key == seqIndex) 
            {
                kvp.Value.SetActive(true);
                mCurrentTalker = kvp.Value;
            }

            // Every model is assumed to carry an Animation component.
            kvp.Value.GetComponent<Animation>().Play(animationsDic[IDLE_INDEX]);
        }
    }

    private void DisableInactiveTalker()
    {
        foreach (var kvp in mNPCObjDic)
        {
            if (kvp.Value != mCurrentTalker)
                kvp.Value.SetActive(false);
        }
    }

    /// <summary>
    /// Acts only when the side changes: the old side slides out, and the new side is reset to its
    /// starting x and slides in. Consecutive lines on the same side keep the same talker model,
    /// since EnableTalker is not called then.
    /// </summary>
    private void SwitchInHero(int toWhich, int seq)
    {
        if (mHeroAnchorIndex != toWhich)
        {
            if (mHeroAnchorIndex != INVALID_INDEX)
            {
                Logger.Log("Play switching out animation for index: " + mHeroAnchorIndex + " (Seq: #" + seq + ")");

                // Move out last
                mHeroAnchorsAnimationsList[mHeroAnchorIndex].PlayReverse();
            }
				
            if (toWhich != INVALID_INDEX)
            {
                EnableTalker(seq);

                Logger.Log("Play switching in animation for index: " + toWhich + " (Seq: #" + seq + ")");
                // Move in target
                Vector3 curPos = mHeroAnchorsAnimationsList[toWhich].transform.localPosition;
                mHeroAnchorsAnimationsList[toWhich].transform.localPosition = new Vector3(mHeroAnchorsOffsetList[toWhich], curPos.y, curPos.z);
                mHeroAnchorsAnimationsList[toWhich].PlayForward();
            }
            else
            {
                mCurrentTalker = null;
            }

            mHeroAnchorIndex = toWhich;
        }
    }

}
