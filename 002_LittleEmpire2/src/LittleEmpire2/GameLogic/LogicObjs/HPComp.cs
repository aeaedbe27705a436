/*
 * Shows a unit's HP changes and battle text. It keeps a per-unit progress bar and a queue of
 * floating labels, drawn into two scene-wide containers that are created once and shared by every
 * instance. Initiate must supply the warrior before OnResLoaded, which subscribes to the warrior's
 * HP-change event and builds the bar at the height EffectComp reports. Damage, heal, miss, buff
 * and skill texts are queued with a small cap, and Update shows one queued label per frame. During
 * replays, most entry points return without doing anything.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VALRORIO;
using LittleEmpire2.GameLogic.GameState;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    /// <summary>
    /// One queued floating label: the text, how it is styled and the damage type passed on to the
    /// text container.
    /// </summary>
    public class HPItem
    {
        public DamageType type;
        public string value;
        public EHPShowType showType;

        public HPItem(string pValue, EHPShowType pType, DamageType pDamageType)
        {
            showType = pType;
            value = pValue;
            type = pDamageType;
        }
    }

    public class HPComp : LogicObjComp
    {
        /// <summary>
        /// Shared by all instances and created on the first OnResLoaded; it holds the
        /// HPTextContainerWrapper that draws the floating labels.
        /// </summary>
        public static GameObject hpCollegtor;

        /// <summary>
        /// HPProgress容器,只有一个
        /// </summary>
        public static GameObject hpProgressBarContainer;

        /// <summary>
        /// 播放完毕即删除
        /// </summary>
        public static int CREATED_COUNT = 0;
        /// <summary>
        /// Rises and falls with each enqueue and dequeue, so it tracks mHPQueue.Count; Update uses
        /// it to decide whether to idle.
        /// </summary>
        private int mCurrentCount = 0;

        /// <summary>
        /// 创建HPText的高度偏移
        /// </summary>
        private float mFHPHeightOffset = 0.3f;
        private float mFHPWidthOffset = 0.1f;

        /// <summary>
        /// HP数值队列
        /// </summary>
        private Queue<HPItem> mHPQueue = new Queue<HPItem>();

        /// <summary>
        /// 数字队列中最长保存个数
        /// </summary>
        private int mMaxHPQueueCount = 3;

        /// <summary>
        /// timer
        /// </summary>
        private float mTimer;
        private float mShowHPLabelNextTime = 0.1f;

        private EffectComp mCharacterEffectComp;
        private GameObject mCameraMain;

        /// <summary>
        /// 受击头顶的文字表现水平偏移值的最大值
        /// </summary>
        private float mHitLabelOffsetXMax = 0.5f;

	    private GameObject mHpBarItem;
        private UnityEngine.Object mCurpsr;
        private GameObject mTargetPanTrans;
        /// <summary>
        /// 显示HP
        /// </summary>
        private HPTextContainerWrapper mHpTextContainer;

        private HPProgressBarContainerWrapper mHpProgressBarContainer;

        /// <summary>
        /// Set by Initiate. OnResLoaded and OnDestoryInternal both use it, so Initiate must be
        /// called first.
        /// </summary>
        private VALRORIO.Warrior mWarrior;

		/// <summary>
		/// Global switch for floating HP text; when false, only the exceptions in OnDeltaHp still
		/// show text.
		/// </summary>
		public static bool SHOW_HP_TEXT = true;

        public HPComp()
        {
        }

        public void Initiate(VALRORIO.Warrior warrior)
        {
            this.mWarrior = warrior;
            mCameraMain = GameObject.Find("Main Camera");
        }

        /// <summary>
        /// Shows at most one queued label per frame. With four items queued, they appear over four
        /// consecutive frames.
        /// </summary>
        void Update()
        {
            if (mHPQueue.Count == 0 && mCurrentCount == 0)
            {
                return;
            }

            if (mTimer < mShowHPLabelNextTime)
            {
                mTimer += Time.deltaTime;
            }

            if (mHPQueue.Count > 0)
            {
                ShowOneLabelMessage();
            }
            mTimer = 0f;
        }

        protected override void OnDestoryInternal()
        {
            if (null != mHpBarItem)
            {
                GameObject.Destroy(mHpBarItem);
                mHpBarItem = null;
            }

            // Removing a handler that was never added, as happens for base units, is a no-op for
            // C# events.
            mWarrior.OnDeltaHp -= OnDeltaHp;
        }

        protected override void OnResLoaded(GameObject go)
        {
            base.OnResLoaded(go);

            if (!mWarrior.IsBase)
            {
                mWarrior.OnDeltaHp += OnDeltaHp;
            }

            // The shared containers are created only when missing, so every later unit reuses the
            // instances made by the first one.
            if (null == hpCollegtor)
            {
                hpCollegtor = UnityEngine.Object.Instantiate(App.Instance.ResMgr.LoadRes("HPTextContainer")) as GameObject;
            }
            if (null == hpProgressBarContainer)
            {
                hpProgressBarContainer = UnityEngine.Object.Instantiate(App.Instance.ResMgr.LoadRes("HPProgressBarContainer")) as GameObject;
            }

            mHpTextContainer = hpCollegtor.GetComponent<HPTextContainerWrapper>();

            mCharacterEffectComp = Owner.GetComp(LogicObjCompID.Effect) as EffectComp;

            mHpProgressBarContainer = hpProgressBarContainer.GetComponent<HPProgressBarContainerWrapper>();
            mHpBarItem = mHpProgressBarContainer.NewHpBarItem();
            // If EffectComp has no config yet, GetHeadEffectY returns 1.5, so the bar sits 1.8
            // above the model root.
            mHpBarItem.GetComponent<HPProgressHelper>().SetOwner(Owner.DisplayObject.transform, Vector3.up * (mCharacterEffectComp.GetHeadEffectY() + mFHPHeightOffset), mWarrior.IsOpposite);
        }

        /// <summary>
        /// Hero units update their bar on every change. Text is then shown unless SHOW_HP_TEXT is
        /// off and the exceptions below do not apply.
        /// </summary>
        private void OnDeltaHp(VALRORIO.Warrior caster, int skillGid, float deltaHp, DamageType type)
        {
            if (Battle3DState.isReplaying)
            {
                return;
            }

            // The change is cast to int after taking the absolute value, so -12.7 shows as 12, and
            // a change of 0.4 becomes 0, which ShowHP drops.
            int absDeltaHpInt = (int)Math.Abs(deltaHp);

            EHPShowType showType;
            // 2阶英雄需要应用遮罩, 已经显示, 其他人挨打也要显示血条变化
            if (mWarrior.IsHero)
            {
                if (!mWarrior.IsBase)
                {
                    // The absolute whole HP is used as the bar maximum, and the warrior's Level is
                    // passed as the army argument.
                    ShowHpChangeInProgressBar((int)Math.Abs(mWarrior.wholeHp_), absDeltaHpInt, (int)mWarrior.Level, deltaHp > 0);
                }

                // 被攻击的不是2阶英雄
                if (!caster.IsHero && !SHOW_HP_TEXT)
                {
                    return;
                }
            }
            else
            {
                // 对2阶英雄加血技能, 显示在2阶英雄的被加血表现中, 不显示在2阶英雄身上
                // 队友身上的2阶英雄加血也不显示
                VALRORIO.Configs.SpellConfig spellconfig = VALRORIO.Configs.ConfigsManager.Instance.GetSpellConfig(skillGid, 0);
                // Text still shows, even with SHOW_HP_TEXT off, when a hero casts a spell whose
                // target field is 0 on a non-hero. An empty branch means "fall through and show".
                if (caster.IsHero && spellconfig != null && spellconfig.target == 0)
                {

                }
                else if (!SHOW_HP_TEXT)
                {
                    return;
                }
            }

            // Heals are styled by caster kind. Damage from the same army always uses the hero
            // style; damage from enemies is styled by caster kind.
            if (deltaHp > 0)
            {
                showType = caster.IsHero ? EHPShowType.eIncreaseHpByHero : EHPShowType.eIncreaseHpByWarrior; 
            }
            else
            {
                if (mWarrior.Army == caster.Army)
                {
                    showType = EHPShowType.eDecreaseHpByHero;
                }
                else
                {
                    showType = caster.IsHero ? EHPShowType.eDecreaseHpByHero : EHPShowType.eDecreaseHpByWarrior;
                }
            }
            ShowHP(absDeltaHpInt, showType, type);
		}

		/// <summary>
        /// 显示MISS
        /// </summary>
        public void ShowMiss()
        {
            if (Battle3DState.isReplaying)
            {
                return;
            }

            // Do not show hits too many
            if (mHPQueue.Count > mMaxHPQueueCount)
            {
                // Applies once the queue already holds more than three items: the oldest is
                // dropped before the new one is added, so at most four labels wait.
                mHPQueue.Dequeue();
                mCurrentCount--;
            }
            mHPQueue.Enqueue(new HPItem("Miss", EHPShowType.eMiss, DamageType.Normal));
            mCurrentCount++;
        }

        public void ShowHpChangeInProgressBar(int maxHp, int deltaHp, int army, bool increase)
        {
            mHpProgressBarContainer.ShowHp(mCameraMain.transform, maxHp, deltaHp, army, increase, mHpBarItem);
        }

        /// <summary>
        /// Sends zero for both the maximum and the change, with the army argument 1, through the
        /// same ShowHp call.
        /// </summary>
        public void HpProgressToZero()
        {
            mHpProgressBarContainer.ShowHp(mCameraMain.transform, 0, 0, 1, false, mHpBarItem);
        }

        public void HideHPProgressBarImmediately()
        {
            // mHpBarItem is only created in OnResLoaded; calling this before then would touch a
            // null reference.
            mHpBarItem.SetActive(false);
        }

        private void ShowOneLabelMessage()
        {
            // Fetches EffectComp lazily in case it was not available when resources loaded.
            HPItem hpItem = mHPQueue.Dequeue();
            mCurrentCount--;

            if (null == mCharacterEffectComp)
            {
                mCharacterEffectComp = Owner.GetComp(LogicObjCompID.Effect) as EffectComp;
            }

            float headEffectY = mCharacterEffectComp.GetHeadEffectY();
            // x jitters by (Random.value - 0.5) * 0.5, which is within ±0.25 of the root. y is the
            // head height plus mFHPWidthOffset, and is not added to the root's y. z sits 0.1 in
            // front of the root.
            mHpTextContainer.ShowHp(new Vector3(Owner.DisplayObject.transform.position.x + (UnityEngine.Random.value - 0.5f) * mHitLabelOffsetXMax
                , headEffectY + mFHPWidthOffset
                , Owner.DisplayObject.transform.position.z - 0.1f)
                , mCameraMain.transform, hpItem.value, hpItem.showType, hpItem.type);
        }


        /// <summary>
        /// buff飘字表现
        /// </summary>
        /// <param name="buffName"></param>
        public void ShowBuff(string buffName)
        {
            if (Battle3DState.isReplaying)
            {
                return;
            }

            // Do not show hits too many
            if (mHPQueue.Count > this.mMaxHPQueueCount)
            {
                mHPQueue.Dequeue();
                mCurrentCount--;
            }
            mHPQueue.Enqueue(new HPItem(buffName, EHPShowType.eBuff, DamageType.Normal));
            mCurrentCount++;
        }

        public void ShowSkill(string skillGidStr)
        {
            if (Battle3DState.isReplaying)
            {
                return;
            }

            // Do not show hits too many
            if (mHPQueue.Count > mMaxHPQueueCount)
            {
                mHPQueue.Dequeue();
                mCurrentCount--;
            }
            mHPQueue.Enqueue(new HPItem(skillGidStr, EHPShowType.eSkill, DamageType.Normal));
            mCurrentCount++;
        }

        private void ShowHP(int deltaHp, EHPShowType type, DamageType pDamageType)
        {
            if (Battle3DState.isReplaying)
            {
                return;
            }

            if (deltaHp == 0)
            {
                return;
            }

            // Do not show hits too many
            if (mHPQueue.Count > mMaxHPQueueCount)
            {
                mHPQueue.Dequeue();
                mCurrentCount--;
            }
            mHPQueue.Enqueue(new HPItem(deltaHp.ToString(), type, pDamageType));
            mCurrentCount++;
        }
    }
}
