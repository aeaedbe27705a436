/*
 * Spawns and tracks the visual effects attached to one battle unit's model: flag-driven effects,
 * hit and heal effects, skill start-up, end and delayed effects, death effects, camera shake and
 * the freeze, win and sheep effects. OnResLoaded must run first. It reads the unit's warrior
 * config and resolves the named chest, head, left and right bones, plus their offsets from the
 * model root. Most placement code reads those, and several entry points do nothing while the
 * config is null. Effects started by OnFlagOn are stored per flag group ID so OnFlagOff or
 * DestoryAllEffectEffects can remove them later. Other effects are given a lifetime or a
 * PoolDeleter, or are handed to helper components added to the model.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.GameState;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    /// <summary>
    /// 被攻击受击特效旋转方式
    /// </summary>
    static class BeAttackedEffectRotateType{
        /// <summary>
        /// 随机产生旋转角度
        /// </summary>
        public const int RANDOM = 0;
        /// <summary>
        /// 攻击方向
        /// </summary>
        public const int ATTACK_DIRECTION = 1;
        /// <summary>
        /// 不可旋转
        /// </summary>
        public const int CAN_NOT_TOTATION = 2;
    }

    /// <summary>
    /// Component that owns one unit's effects; bone and offset fields stay null or zero until
    /// OnResLoaded finds a matching warrior config.
    /// </summary>
    public class EffectComp : LogicObjComp
    {
        /// <summary>
        /// Mount points read from effect and skill configs; the value decides which bone, and which
        /// position triple of the warrior config, places an effect.
        /// </summary>
        public static class EffectPointType {
            public const int Point_Custom = 1;
            public const int Point_Head = 2;
            public const int Point_Feet = 3;
            public const int Point_Left = 4;
            public const int Point_Right = 5;
        }

        /// <summary>
        /// Special behaviours a flag effect config can request; only Throw_To_Air is acted on in
        /// this class.
        /// </summary>
        public static class EffectSpecialShow
        {
            public const int Throw_To_Air = 1;
            public const int CAN_KILL = 2;
            public const int Cancel = 3;
            public const int Freeze_On = 4;
            public const int Freeze_Off = 5;
            public const int Animal_Skin_Change = 6;
        }

        /// <summary>
        /// Which parts of the configured position offset OnFlagOn keeps. NONE keeps x, y and z, Y
        /// keeps only y, Z keeps none. There is no value 1, and any value not listed makes the
        /// chest, head and default mounts spawn nothing.
        /// </summary>
        static class OffsetIgnoreType {
            public const int NONE = 0;
            public const int Y = 2;
            public const int Z = 3;
        }

        /// <summary>
        /// 胸口
        /// </summary>
        private Transform mChestBone;

        /// <summary>
        /// 头顶
        /// </summary>
        private Transform mHeadBone;

		///额外的
		private Transform mLeftBone;
        /// <summary>
        /// The left and right bones are resolved in OnResLoaded from the config's left and right
        /// point names. Point_Left flag effects spawn one copy on each of them.
        /// </summary>
        private Transform mRightBone;

        /// <summary>
        /// Warrior config for the unit's type and level; null for units without a monster warrior,
        /// which turns most effect entry points into no-ops.
        /// </summary>
        private PBWarriorConf mWarriorConf;

        /// <summary>
        /// 效果列表, 用于策划工具触发
        /// 每个触发点可以多个effect, 如开大招时闪电身上和光圈震动
        /// </summary>
        private Dictionary<int, List<GameObject>> mEffectRefGameObjects = new Dictionary<int, List<GameObject>>();

        /// <summary>
        /// 胸口深度偏移
        /// </summary>
        private Vector3 mChestOffset = Vector3.zero;

        /// <summary>
        /// 头顶深度偏移
        /// </summary>
        private Vector3 mHeadOffset = Vector3.zero;

        /// <summary>
        /// Every transform under the loaded model, keyed by GameObject name; for duplicate names
        /// the first one met keeps the entry. LaunchStartEffects looks bones up here by the name in
        /// each skill effect detail.
        /// </summary>
        Dictionary<string, GameObject> mAllBonesList = new Dictionary<string, GameObject>();

        /// <summary>
        /// 返回HP显示的深度
        /// </summary>
        /// <returns></returns>
        public float GetHeadEffectY()
        {
            // Before a config is loaded, a fixed head height of 1.5 is used, so HP text and bars
            // still get a height.
            if (mWarriorConf==null)
            {
                return 1.5f;
            }
            return mWarriorConf.headPositionY + mHeadOffset.y;
        }

        /// <summary>
        /// Returns null for Point_Right and for unknown types, and also for any bone OnResLoaded
        /// did not find.
        /// </summary>
        public Transform GetBoneTransformByType(int pType)
        {
            switch (pType)
            {
                case (int)EffectPointType.Point_Custom:
                    return mChestBone;
                case (int)EffectPointType.Point_Head:
                    return mHeadBone;
			    case (int)EffectPointType.Point_Left:
				    return mRightBone;
                case (int)EffectPointType.Point_Feet:
                    return Owner.DisplayObject.transform;
            }
            return null;
        }

        /// <summary>
        /// The CharacterData component must already exist on the owner; if it or its monster
        /// warrior is missing, nothing below runs and the config stays null.
        /// </summary>
        protected override void OnResLoaded(GameObject go)
        {
            base.OnResLoaded(go);

            CharacterDataComp characterDataComp = Owner.GetComp(LogicObjCompID.CharacterData) as CharacterDataComp;
            if (null != characterDataComp && characterDataComp.monsterWarrior != null)
            {
                mWarriorConf = App.Instance.configMgr.GetWarriorConf(characterDataComp.monsterWarrior.TypeID, characterDataComp.monsterWarrior.Level);
                if (mWarriorConf != null)
                {
                    // The true argument includes inactive children, so bones on disabled
                    // sub-objects are indexed and can be matched too.
                    Transform[] bones = go.GetComponentsInChildren<Transform>(true);
                    foreach (Transform bone in bones)
                    {
                        if (!mAllBonesList.ContainsKey(bone.gameObject.name))
                        {
                            mAllBonesList.Add(bone.gameObject.name, bone.gameObject);
                        }

                        // The else-if chain gives each transform at most one role, so if two
                        // config point names are equal only the earlier role (chest before head
                        // before left before right) is filled.
                        if (bone.name.Equals(mWarriorConf.attackedPoint))
                        {
                            mChestBone = bone;
                            // World-space distance from the model root to the bone, measured in
                            // the pose at load time. For example, a bone at world (2, 1.3, 0.4)
                            // under a root at (2, 0, 0) gives (0, 1.3, 0.4). Non-following flag
                            // effects add this to the configured offset.
                            mChestOffset = mChestBone.TransformPoint(Vector3.zero) - go.transform.TransformPoint(Vector3.zero);
                        }
                        else if (bone.name.Equals(mWarriorConf.headPoint))
                        {
                            mHeadBone = bone;
                            mHeadOffset = mHeadBone.TransformPoint(Vector3.zero) - go.transform.TransformPoint(Vector3.zero);
                        }
					    else if (bone.name.Equals(mWarriorConf.leftPoint))
					    {
						    mLeftBone = bone;
					    }
					    else if (bone.name.Equals(mWarriorConf.rightPoint))
					    {
						    mRightBone = bone;
					    }
                    }
                }
            }
        }

        /// <summary>
        /// 销毁所有effect
        /// </summary>
        public void DestoryAllEffectEffects()
        {
            // Removes every tracked flag effect from all groups and empties the map, so later
            // OnFlagOn calls for any group can spawn again.
            foreach (int key in mEffectRefGameObjects.Keys)
            {
                foreach (GameObject go in mEffectRefGameObjects[key])
                {
                    App.Instance.efctMgr.RemoveEffect(go);
                }
            }
            mEffectRefGameObjects.Clear();
        }

        /// <summary>
        /// Starts the effect configured for a flag group at most once until OnFlagOff. Only effects
        /// actually spawned are recorded. If no effect spawns (empty name, unmatched offset type,
        /// failed spawn), a repeat call is not skipped.
        /// </summary>
        public void OnFlagOn(int pFlagGroupID)
        {
            if (Battle3DState.isReplaying)
            {
                return;
            }

            // A group that already has tracked effects is left as is; this stops the same flag
            // from stacking copies.
            if (mEffectRefGameObjects.ContainsKey(pFlagGroupID))
            {
                Logger.Log("skip already playing effect");
                return;
            }

            if (null == mWarriorConf)
            {
                return;
            }
            PBFlagEffectConf conf = App.Instance.configMgr.GetFlagEffectConf(pFlagGroupID);
            if (null == conf)
            {
                Logger.Log("no target flag config: " + pFlagGroupID);
                return;
            }

            // The Throw_To_Air step below still runs when the effect name is empty.
            if (!string.IsNullOrEmpty(conf.effectName))
            {
                switch (conf.mountType)
                {
                    case (int)EffectPointType.Point_Custom:
                        // Following: the offset is taken in the bone's local space and a
                        // FollowParent keeps the effect on that bone. When the bone is null,
                        // AddEffectToBone falls back to the model root.
                        if (conf.followBone)
                        {
                            // With chest position (0.1, 1.2, 0.3), NONE passes (0.1, 1.2, 0.3), Y
                            // passes (0, 1.2, 0) and Z passes (0, 0, 0).
                            switch (conf.offsetIgnoreType)
                            {
                                case (int)OffsetIgnoreType.NONE:
                                    AddEffectToBone(conf.effectName, mChestBone, new Vector3(mWarriorConf.chestPositionX, mWarriorConf.chestPositionY, mWarriorConf.chestPositionZ), true, pFlagGroupID);
                                    break;
                                case (int)OffsetIgnoreType.Y:
                                    AddEffectToBone(conf.effectName, mChestBone, new Vector3(0.0f, mWarriorConf.chestPositionY, 0.0f), true, pFlagGroupID);
                                    break;
                                case (int)OffsetIgnoreType.Z:
                                    AddEffectToBone(conf.effectName, mChestBone, Vector3.zero, true, pFlagGroupID);
                                    break;
                            }
                        }
                        else
                        {
                            // Not following: the position is measured from the model root plus the
                            // load-time chest offset. No FollowParent is added, so the effect
                            // stays where it spawned.
                            switch (conf.offsetIgnoreType)
                            {
                                case (int)OffsetIgnoreType.NONE:
                                    AddEffectToBone(conf.effectName, Owner.DisplayObject.transform, new Vector3(mWarriorConf.chestPositionX, mWarriorConf.chestPositionY, mWarriorConf.chestPositionZ) + mChestOffset, false, pFlagGroupID);
                                    break;
                                case (int)OffsetIgnoreType.Y:
                                    AddEffectToBone(conf.effectName, Owner.DisplayObject.transform, new Vector3(0.0f, mWarriorConf.chestPositionY, 0.0f) + mChestOffset, false, pFlagGroupID);
                                    break;
                                case (int)OffsetIgnoreType.Z:
                                    AddEffectToBone(conf.effectName, Owner.DisplayObject.transform, mChestOffset, false, pFlagGroupID);
                                    break;
                            }
                        }
                        break;
                    case (int)EffectPointType.Point_Head:
                        if (conf.followBone)
                        {
                            switch (conf.offsetIgnoreType)
                            {
                                case (int)OffsetIgnoreType.NONE:
                                    AddEffectToBone(conf.effectName, mHeadBone, new Vector3(mWarriorConf.headPositionX, mWarriorConf.headPositionY, mWarriorConf.headPositionZ), true, pFlagGroupID);
                                    break;
                                case (int)OffsetIgnoreType.Y:
                                    AddEffectToBone(conf.effectName, mHeadBone, new Vector3(0.0f, mWarriorConf.headPositionY, 0.0f), true, pFlagGroupID);
                                    break;
                                case (int)OffsetIgnoreType.Z:
                                    AddEffectToBone(conf.effectName, mHeadBone, Vector3.zero, true, pFlagGroupID);
                                    break;
                            }
                        }
                        else
                        {
                            switch (conf.offsetIgnoreType)
                            {
                                case (int)OffsetIgnoreType.NONE:
                                    AddEffectToBone(conf.effectName, Owner.DisplayObject.transform, new Vector3(mWarriorConf.headPositionX, mWarriorConf.headPositionY, mWarriorConf.headPositionZ) + mHeadOffset, false, pFlagGroupID);
                                    break;
                                case (int)OffsetIgnoreType.Y:
                                    AddEffectToBone(conf.effectName, Owner.DisplayObject.transform, new Vector3(0.0f, mWarriorConf.headPositionY, 0.0f) + mHeadOffset, false, pFlagGroupID);
                                    break;
                                case (int)OffsetIgnoreType.Z:
                                    AddEffectToBone(conf.effectName, Owner.DisplayObject.transform, mHeadOffset, false, pFlagGroupID);
                                    break;
                            }
                        }
                        break;
				    // Both copies go into the same group list, so one OnFlagOff removes both.
				    case (int)EffectPointType.Point_Left:
					    AddEffectToBone(conf.effectName, mLeftBone, Vector3.zero, conf.followBone, pFlagGroupID);
                        AddEffectToBone(conf.effectName, mRightBone, Vector3.zero, conf.followBone, pFlagGroupID);
					    break;
                    // Spawned at the root using the head height plus the load-time head offset,
                    // and follows the root.
                    case (int)EffectPointType.Point_Right:
                        AddEffectToBone(conf.effectName, Owner.DisplayObject.transform, new Vector3(0.0f, mWarriorConf.headPositionY, 0.0f) + mHeadOffset, true, pFlagGroupID);
                        break;
                    // Point_Feet and every other mount value use the feet position relative to the
                    // model root, and always follow it.
                    default:
                        switch (conf.offsetIgnoreType)
                        {
                            case (int)OffsetIgnoreType.NONE:
                                AddEffectToBone(conf.effectName, Owner.DisplayObject.transform, new Vector3(mWarriorConf.feetPositionX, mWarriorConf.feetPositionY, mWarriorConf.feetPositionZ), true, pFlagGroupID);
                                break;
                            case (int)OffsetIgnoreType.Y:
                                AddEffectToBone(conf.effectName, Owner.DisplayObject.transform, new Vector3(0.0f, mWarriorConf.feetPositionY, 0.0f), true, pFlagGroupID);
                                break;
                            case (int)OffsetIgnoreType.Z:
                                AddEffectToBone(conf.effectName, Owner.DisplayObject.transform, Vector3.zero, true, pFlagGroupID);
                                break;
                        }
                        break;
                }
            }

            // Added at most once per model, because AddThrowToAirScript checks for an existing
            // component.
            if (conf.effectSpecialShow == (int)EffectSpecialShow.Throw_To_Air)
            {
                AddThrowToAirScript();
            }
        }

        /// <summary>
        /// Removes every effect recorded for the group, then drops the key so the group can be
        /// started again.
        /// </summary>
        public void OnFlagOff(int pFlagGroupID)
        {
            if (!mEffectRefGameObjects.ContainsKey(pFlagGroupID))
            {
                return;
            }

            foreach (GameObject go in mEffectRefGameObjects[pFlagGroupID])
            {
                App.Instance.efctMgr.RemoveEffect(go);
            }
            mEffectRefGameObjects.Remove(pFlagGroupID);
        }

        /// <summary>
        /// 播放技能命中声音
        /// </summary>
        /// <param name="pSkillGid">伤害此时的技能源</param>
        public void PlaySkillHitSound(int pSkillGid)
        {
            if (Battle3DState.isReplaying)
            {
                return;
            }

            // The config lookup result is used without a null check.
            PBSkillConf skillConfig = App.Instance.configMgr.GetSkillConf(pSkillGid);
            if (!string.IsNullOrEmpty(skillConfig.hitSound))
            {
                App.Instance.SoundMgr.Play(skillConfig.hitSound, false, false, 1f);
            }
        }

        /// <summary>
        /// 加血减血特效
        /// </summary>
        /// <param name="pSkillGid"></param>
        /// <param name="pDamageType"></param>
        /// <param name="pIsSkillCritical"></param>
        /// <param name="pIsDecreaseHp"></param>
        /// <param name="pInvoker">是否为召唤物,如火球等</param>
        public void AddDeltaHpEffect(int pSkillGid, VALRORIO.DamageType pDamageType, bool pIsSkillCritical, bool pIsDecreaseHp, bool pInvoker)
        {
            if (Battle3DState.isReplaying)
            {
                return;
            }

            PBSkillConf skillConfig = App.Instance.configMgr.GetSkillConf(pSkillGid);
            if (null != skillConfig)
            {
                // Damage picks the skill's hit effect and healing picks its heal effect; each
                // falls back separately below.
                string hitEffect = pIsDecreaseHp ? skillConfig.hitEffect : skillConfig.healEffect;
                if (!string.IsNullOrEmpty(hitEffect))
                {
                    // The merge-heal spell always uses the fixed rotation type, whoever cast it.
                    // Other spells use RANDOM for summoned sources and ATTACK_DIRECTION otherwise.
                    if (skillConfig.gid == (int)SpellID.SpellID_MergeHeal)
                    {
                        AddBeAttackedEffect(hitEffect, (int)skillConfig.hitBone, BeAttackedEffectRotateType.CAN_NOT_TOTATION, skillConfig.hitEffectOffset);
                    }
                    else
                    {
                        AddBeAttackedEffect(hitEffect, (int)skillConfig.hitBone, pInvoker ? BeAttackedEffectRotateType.RANDOM : BeAttackedEffectRotateType.ATTACK_DIRECTION, skillConfig.hitEffectOffset);
                    }
                }
                else if (pIsDecreaseHp)
                {
                    // Damage with no configured hit effect shows a built-in effect only on a
                    // critical, either from the damage type or from the skill's critical flag.
                    if (pDamageType == VALRORIO.DamageType.Critical || pIsSkillCritical)
                    {
                        AddBeAttackedEffect("shoujiceshi_melee", (int)skillConfig.hitBone, BeAttackedEffectRotateType.CAN_NOT_TOTATION, skillConfig.hitEffectOffset);
                    }
                }
            }
        }

        /// <summary>
        /// 启动起手特效
        /// </summary>
        public void LaunchStartEffects(int pSkillGid)
        {
            if (Battle3DState.isReplaying)
            {
                return;
            }

            // A unit without a warrior config (a wall) has no bones or sizes to place them by.
            if (null == mWarriorConf)
            {
                return;
            }

            // An unknown skill ID spawns nothing and does not hide the HP bar.
            PBSkillConf skillConfig = App.Instance.configMgr.GetSkillConf(pSkillGid);
            if (null != skillConfig)
            {
                // Each detail entry gets its own StartEffectPlayer on the model root;
                // TryCancelLaunchedStartEffects finds them all there later.
                foreach (PBSkillEffectDetailConf detailConfig in skillConfig.effectDetailList)
                {
                    StartEffectPlayer player = Owner.DisplayObject.AddComponent<StartEffectPlayer>();
                    // A bone whose name is in the index wins over every other rule. Otherwise
                    // followPoint chooses: "body" means the root, then the chest bone, then the
                    // root. Without followPoint the root is used with the flag false.
                    if (mAllBonesList.ContainsKey(detailConfig.boneName))
                    {
                        player.Execute(Owner, detailConfig, mAllBonesList[detailConfig.boneName], true, mWarriorConf.shadowY);
                    }
                    else if (detailConfig.followPoint)
                    {
                        if (detailConfig.boneName.Equals("body"))
                        {
                            player.Execute(Owner, detailConfig, Owner.DisplayObject, true, mWarriorConf.shadowY);
                        }
                        else if (null != mChestBone)
                        {
                            player.Execute(Owner, detailConfig, mChestBone.gameObject, false, mWarriorConf.shadowY);
                        }
                        else
                        {
                            player.Execute(Owner, detailConfig, Owner.DisplayObject, true, mWarriorConf.shadowY);
                        }
                    }
                    else
                    {
                        player.Execute(Owner, detailConfig, Owner.DisplayObject, false, mWarriorConf.shadowY);
                    }
                }

                // 攻击时间为连续扇血时，释放前隐藏HP条
                if (skillConfig.gid == (int)SpellID.SpellID_MergeHeal || skillConfig.gid == (int)SpellID.SpellID_HealSacrifice)
                {
                    // For the two listed spells the bar is hidden at once, and a HideInTime is set
                    // with the skill's attackDoTime.
                    HPComp hpComp = Owner.GetComp(LogicObjCompID.HP) as HPComp;
                    if (null != hpComp)
                    {
                        hpComp.HideHPProgressBarImmediately();
                    }

                    HideInTime hider = Owner.DisplayObject.AddComponent<HideInTime>();
                    hider.SetHideTime(skillConfig.attackDoTime);
                }
            }
        }

        /// <summary>
        /// Guarded so repeated Throw_To_Air flags never stack several copies of the component.
        /// </summary>
        public void AddThrowToAirScript()
        {
            // 可能已经存在, 不重复
            if (null == Owner.DisplayObject.GetComponent<ThrowToAir>())
            {
                Owner.DisplayObject.AddComponent<ThrowToAir>();
            }
        }

        /// <summary>
        /// 如果起手特效起效, 停止
        /// </summary>
        public void TryCancelLaunchedStartEffects()
        {
            if (Battle3DState.isReplaying)
            {
                return;
            }

            // GetComponentsInChildren also covers the root itself, where LaunchStartEffects adds
            // the players.
            StartEffectPlayer[] players = Owner.DisplayObject.GetComponentsInChildren<StartEffectPlayer>();
            foreach(StartEffectPlayer player in players){
                player.StopLaunchStartEffect();
            }
        }

        /// <summary>
        /// 提前结束额外特效
        /// 如背刺特效
        /// </summary>
        public void TryCancelDelayEffects()
        {
            if (Battle3DState.isReplaying)
            {
                return;
            }

            // Covers the players added by CreateAttackDoTimeEndEffect and CreateDeadEffect, since
            // both are added to the root.
            DelayEffectPlayer[] players = Owner.DisplayObject.GetComponentsInChildren<DelayEffectPlayer>();
            foreach (DelayEffectPlayer player in players)
            {
                player.StopDelayEffect();
            }
        }

        /// <summary>
        /// 生成技能结束时的特效, 不会跟随减少
        /// </summary>
        public static void CreateSkillEndEffect(VALRORIO.Actions.WeaponAction pAction, int pSkillGid, Vector3 pPosition)
        {
            // Static: placement uses only the given world position, with y always forced to 0.
            PBSkillConf skillConfig = App.Instance.configMgr.GetSkillConf(pSkillGid);
            if (null != skillConfig)
            {
                if (!string.IsNullOrEmpty(skillConfig.endEffect))
                {
                    Vector3 generatePos;
                    // Actions with Tag 12 or more also drop z. For example, position (3, 1, 2)
                    // becomes (3, 0, 0), and with a lower Tag it becomes (3, 0, 2).
                    if (pAction.Tag >= 12)
                    {
                        generatePos = new Vector3(pPosition.x, 0, 0);
                    }
                    else
                    {
                        generatePos = new Vector3(pPosition.x, 0, pPosition.z);
                    }

                    // The lifetime is 2 seconds, or 5 for passive-trigger skills. The trigger enum
                    // is matched by name, ignoring case, and Enum.Parse throws when the name is
                    // not a member.
                    float time = 2f;
                    // 持续性技能特效长一点
                    if ((int)Enum.Parse(typeof(VALRORIO.Configs.SpellConfig.TriggerType), skillConfig.triggerTypeEnum.ToString(), true) == (int)VALRORIO.Configs.SpellConfig.TriggerType.passive)
                    {
                        time = 5f;
                    }
                    App.Instance.LogicSceneMgr.SpawnBattlePrefab(skillConfig.endEffect, generatePos, time);
                }
            }
        }

        /// <summary>
        /// 生成攻击生效时间结束时的特效, 跟随来源移动
        /// </summary>
        public void CreateAttackDoTimeEndEffect(Vector3 pPosition, int pSkillGid, int pSkillLv)
        {
            PBSkillConf skillConfig = App.Instance.configMgr.GetSkillConf(pSkillGid);
            // levelConfs is indexed directly by the level argument, so the level must be a valid
            // index.
            PBSkillLevelConf levelConfig = skillConfig.levelConfs[pSkillLv];

            float currentTime = skillConfig.attackDoTime;
            // One delayed player per weapon, each starting one repeat delay after the previous
            // one. For example, attackDoTime 0.5, repeat 0.2 and three weapons give delays of 0.5,
            // 0.7 and 0.9.
            for (int i = 0; i < levelConfig.weaponsCount; i++)
            {
                DelayEffectPlayer player = Owner.DisplayObject.AddComponent<DelayEffectPlayer>();
                player.Execute(pPosition, currentTime, skillConfig.endEffect);
                currentTime += levelConfig.weaponRepeatDelayTime;
            }
        }

        /// <summary>
        /// Reads the level-0 config for the given warrior ID, not the level-specific mWarriorConf,
        /// so it works even when this unit has no config.
        /// </summary>
        public void CreateDeadEffect(int pWarriorGid)
        {
            PBWarriorConf config = App.Instance.configMgr.GetWarriorConf(pWarriorGid, 0);
            for (int i = 0; i < config.deadEffect.Count; i++)
            {
                if (!string.IsNullOrEmpty(config.deadEffect[i]))
                {
                    float delay = 0f;
                    // Delays pair with effect names by index; a name with no delay entry plays at
                    // once. Empty names are skipped, but their indices still count.
                    if (config.deadEffectDelay.Count > i)
                    {
                        delay = config.deadEffectDelay[i];
                    }
                    DelayEffectPlayer player = Owner.DisplayObject.AddComponent<DelayEffectPlayer>();
                    // At the chest bone, or at the model root when no chest bone was resolved.
                    player.Execute((null != mChestBone ? mChestBone : Owner.DisplayObject.transform).position, delay, config.deadEffect[i]);
                }
            }
        }
        
        /// <summary>
        /// 相机震动
        /// </summary>
        public void LaunchCameraShake(int pSkillGid)
        {
            PBSkillConf skillConfig = App.Instance.configMgr.GetSkillConf(pSkillGid);

            DelayCameraShakePlayer player = Owner.DisplayObject.AddComponent<DelayCameraShakePlayer>();
            // The shake power is stored as a string and parsed into a Vector3 by SysUtil. All
            // timing values come straight from the skill config.
            player.Execute(skillConfig.attackDoTime, skillConfig.shakeDuration, skillConfig.shakeDelay, SysUtil.ParseStringToVector3(skillConfig.shakePower));
        }

        /// <summary>
        /// Spawns one effect. A group ID of 0 or more records it for OnFlagOn and OnFlagOff; a
        /// negative ID attaches a PoolDeleter and leaves it untracked.
        /// </summary>
        private void AddEffectToBone(string pEffectName, Transform pBone, Vector3 pOffSet, bool pUseBoneRotate,int pFlagGroupID)
        {
            if (string.IsNullOrEmpty(pEffectName))
            {
                return;
            }

            Vector3 pos;
            // A null bone means the offset is applied in the model root's local space instead.
            if (null == pBone)
            {
                pos = Owner.DisplayObject.transform.TransformPoint(pOffSet);
            }
            else
            {
                pos = pBone.TransformPoint(pOffSet);
            }

            GameObject effectObj = App.Instance.LogicSceneMgr.SpawnBattlePrefab(pEffectName, pos);
            if (null == effectObj)
            {
                return;
            }

            // Only following effects get a FollowParent. The same offset is passed, so the effect
            // keeps that local offset as its parent moves.
            if (pUseBoneRotate)
            {
                if (null == pBone)
                {
                    effectObj.AddComponent<FollowParent>().SetParent(Owner.DisplayObject.transform, pOffSet);
                }
                else
                {
                    effectObj.AddComponent<FollowParent>().SetParent(pBone, pOffSet);
                }
            }

            if (pFlagGroupID >= 0)
            {
                if (mEffectRefGameObjects.ContainsKey(pFlagGroupID))
                {
                    mEffectRefGameObjects[pFlagGroupID].Add(effectObj);
                }
                else
                {
                    List<GameObject> newList = new List<GameObject>();
                    newList.Add(effectObj);
                    mEffectRefGameObjects.Add(pFlagGroupID, newList);
                }
            }
            else {
                effectObj.AddComponent<PoolDeleter>();
            }
        }

        /// <summary>
        /// Places a 2-second hit or heal effect and turns it by the rotation type. pOffsetZ adds to
        /// the z of the configured chest or head position, or to the root origin.
        /// </summary>
        private void AddBeAttackedEffect(string pEffectName, int pBoneType,int pRandomRotateType,float pOffsetZ)
        {
            if (null == mWarriorConf)
            {
                return;
            }

            Vector3 pos;
            // If the requested bone was not found, or the bone type is anything other than custom
            // or head, the effect sits at the model root, shifted only along z.
            if (pBoneType == (int)EffectPointType.Point_Custom && null != mChestBone)
            {
                pos = mChestBone.TransformPoint(new Vector3(mWarriorConf.chestPositionX, mWarriorConf.chestPositionY, mWarriorConf.chestPositionZ + pOffsetZ));
            }
            else if (pBoneType == (int)EffectPointType.Point_Head && null != mHeadBone)
            {
                pos = mHeadBone.TransformPoint(new Vector3(mWarriorConf.headPositionX, mWarriorConf.headPositionY, mWarriorConf.headPositionZ + pOffsetZ));
            }
            else
            {
                pos = Owner.DisplayObject.transform.TransformPoint(new Vector3(0,0, pOffsetZ));
            }

            // A failed spawn returns null, and then no rotation is applied.
            GameObject go = App.Instance.LogicSceneMgr.SpawnBattlePrefab(pEffectName, pos, 2f);
            if (null == go)
            {
                return;
            }

            switch(pRandomRotateType){
                case (int)BeAttackedEffectRotateType.RANDOM :
                    break;
                case (int)BeAttackedEffectRotateType.ATTACK_DIRECTION :
                    go.transform.Rotate(Vector3.up, 180, Space.World);
                    break;
                case (int)BeAttackedEffectRotateType.CAN_NOT_TOTATION :
                    go.transform.Rotate(Vector3.up, UnityEngine.Random.Range(0, 360), Space.World);
                    break;
            }
        }

        /// <summary>
        /// 冻结以及恢复正常
        /// </summary>
        /// <param name="isFreezing"></param>
        public void FreezingInvoke(bool isFreezing)
        {
            // Reaches every FreezableBehaviour under the model, including those on spawned effects
            // that were parented there.
            FreezableBehaviour[] beh = Owner.DisplayObject.GetComponentsInChildren<FreezableBehaviour>();
            foreach (FreezableBehaviour item in beh)
            {
                item.Freezing(isFreezing);
            }
        }
        /// <summary>
        /// 模型胜利点赞
        /// </summary>
        public void PlayWinEffect()
        {
            // Units without a monster warrior get no win effect. The level-0 config is read for
            // the effect name.
            CharacterDataComp characterDataComp = Owner.GetComp(LogicObjCompID.CharacterData) as CharacterDataComp;
            if (null != characterDataComp && characterDataComp.monsterWarrior != null)
            {
                PBWarriorConf config = App.Instance.configMgr.GetWarriorConf(characterDataComp.monsterWarrior.TypeID, 0);
                if (!string.IsNullOrEmpty(config.playEffect))
                {
                    characterDataComp.HideShadow();//隐藏阴影
                    // Placed at the root with no follow and a negative group, so the effect is
                    // untracked and cleaned up by its PoolDeleter.
                    AddEffectToBone(config.playEffect, null, Vector3.zero, false,-1);
                }
            }
        }
        /// <summary>
        /// 变羊特效
        /// </summary>
        public void PlaySheepEffect() {
            // Uses a fixed built-in effect name at the model root; it is untracked and does not
            // follow.
            AddEffectToBone("anyingsaman_yaoshu_002", Owner.DisplayObject.transform, Vector3.zero, false, -1);
        }
    }
}
