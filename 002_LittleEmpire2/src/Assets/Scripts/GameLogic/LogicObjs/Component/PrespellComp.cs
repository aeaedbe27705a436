/*
 * Shows a hint object above a warrior shortly before its first big spell comes off cooldown.
 * Initiate must run first: it picks the spell and subscribes to its trigger and to the warrior's
 * state changes. OnResLoaded then creates the hint from the "PreSpell" resource under this object,
 * or disables the component if no big spell was found. Each frame, Update opens the hint when the
 * spell is ready and its remaining time is between 0.5 and 2 seconds, and closes it when the
 * countdown or readiness runs out.
 */
using VALRORIO;
using VALRORIO.Configs;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.LogicObjs.Avatar;
using UnityEngine;

/// <summary>
/// 半身像巨技能提示
/// </summary>
namespace Assets.Scripts.GameLogic.LogicObjs.Component
{
    internal class PrespellComp : LogicObjComp
    {
        private BigSpell _bigSpell;

        private bool _isActive;

        private Warrior _warrior;

        private GameObject  _hintObj;

        // 提示剩余时间
        private float _leftTime;

        public PrespellComp()
        {

        }

        public void Initiate(Warrior warrior)
        {
            _warrior = warrior;
            // 查找技能列表中第一个巨技能
            foreach (var spell in warrior.Spells)
            {
                // The spell is reassigned on every pass, so if no BigSpell is found _bigSpell ends
                // up null, and nothing is subscribed.
                _bigSpell = spell as BigSpell;
                if (_bigSpell != null)
                {
                    _bigSpell.Trigged += OnTriggered;
                    warrior.OnStateChanged += OnStateChanged;
                    break;
                }
            }
        }

        /// <summary>
        /// The switch checks the state being left, so the hint is closed when the warrior moves out
        /// of win, lose or dead.
        /// </summary>
        void OnStateChanged(Warrior.State oldState, Warrior.State newState)
        {
            //假如战斗状态改变，则中断提示
            switch (oldState)
            {
                case Warrior.State.win:
                case Warrior.State.lose:
                case Warrior.State.dead:
                    DeactiveSpellHint();
                    break;
            }
        }

        protected override void OnEnableInternal()
        {
            DeactiveSpellHint();
        }

        protected override void OnDisableInternal()
        {
            DeactiveSpellHint();
        }

        protected override void OnResLoaded(GameObject go)
        {
            base.OnResLoaded(go);
            if (_bigSpell != null)
            {

                // The hint is sized to the warrior only by being parented at local zero; it starts
                // hidden through DeactiveSpellHint.
                UnityEngine.Object hintObj = Resources.Load("PreSpell");
                _hintObj = (GameObject)Instantiate(hintObj);
                _hintObj.transform.parent = this.gameObject.transform;
                _hintObj.transform.localPosition = Vector3.zero;
                DeactiveSpellHint();
            }
            else
            {
                this.enabled = false;
            }
        }

        protected override void OnDestoryInternal()
        {
            base.OnDestoryInternal();
            if (_bigSpell != null)
            {
                _bigSpell.Trigged -= OnTriggered;
                _warrior.OnStateChanged -= OnStateChanged;
            }
            Destroy(_hintObj);
        }

        private void Update()
        {
            // Nothing runs for a dead warrior or one without a big spell.
            if (!_warrior.IsAlive || _bigSpell == null)
            {
                return;
            }
            if (_isActive)
            {
                _leftTime -= Time.deltaTime;
                // 到时间，或技能不可用，则取消提示
                if (_leftTime <= 0 || !_bigSpell.IsReady)
                {
                    DeactiveSpellHint();
                }
            }
            else // cd剩余0.5到2秒之间且技能可用时进入提示
            {
                // Example: 1.2 seconds remaining on a ready spell opens the hint with _leftTime
                // 1.2, which hides after about 1.2 seconds of frames.
                float cd = _bigSpell.ExtRemainingTime;
                if (cd < 2 && cd > 0.5f && _bigSpell.IsReady)
                {
                    ActiveSpellHint(cd);
                }
            }
        }

        private void OnTriggered()
        {
            // Each spell trigger cuts one second from the remaining hint time, so an open hint
            // usually closes on the next frame.
            _leftTime--;
        }

        private void DeactiveSpellHint()
        {
            // The _isActive guard makes repeat calls harmless and keeps _hintObj from being
            // touched before it exists.
            if (_isActive)
            {
                var ps = _hintObj.GetComponent<PrefabSettings>();
                ps.PrefabStatus = PrefabStatus.Prepare;
                _isActive = false;
            }
        }

        // cd是剩余时间
        private void ActiveSpellHint(float cd)
        {
            if (!_isActive)
            {
                var ps = _hintObj.GetComponent<PrefabSettings>();
                ps.PrefabStatus = PrefabStatus.Active;
                _isActive = true;
                _leftTime = cd;
            }
        }
    }
}
