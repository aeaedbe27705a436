/*
 * Runs a wandering warrior's display. When its resource loads, it adds effect and animation
 * components, loops the walk and idle clips and starts walking. RandomActing pauses the current
 * idle or follow-building state and plays one one-shot action, chosen at random. Update polls the
 * animation component, and when that action stops, ResumeState unpauses the state. The _isPlaying
 * flag links these steps.
 */
using VALRORIO;
using VALRORIO.Configs;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.LogicObjs.Avatar;
using UnityEngine;

namespace Assets.Scripts.GameLogic.LogicObjs.Component
{
    internal class WanderWarriorComp : LogicObjComp
    {
        public int warriorId;
        private AnimationComp _animationComp;
        private bool _isPlaying;

        public WanderWarriorComp()
    {
    }

        private void Update()
        {
            if (_isPlaying && !_animationComp.isPlay)
            {
                ResumeState();
            }
        }

    protected override void OnResLoaded(GameObject go)
    {
        base.OnResLoaded(go);
        EffectComp effectComp = Owner.AddComp<EffectComp>(203, null, true);
        // The animation component is set up with the effect component created just before it, so
        // the order of these two additions matters.
        _animationComp = Owner.AddComp<AnimationComp>(204, (AnimationComp animationComp) =>
        {
            animationComp.Initiate(effectComp, 1f);
        }, true);
        // Only idle is checked for existence before setting its wrap mode; walk is looked up
        // directly.
        go.animation["walk"].wrapMode = WrapMode.Loop;
        if (go.animation.GetClip("idle") != null)
        {
            go.animation["idle"].wrapMode = WrapMode.Loop;
        }
        _animationComp.PlayAnimation("walk");
    }

        public bool PlayAnimation(string name)
        {
            return _animationComp.PlayAnimation(name);
        }

        private bool PlayAnimationOnce(string name)
        {
            return _animationComp.PlayAnimationOnce(name);
        }

        //总是随机做动作
        public void RandomActing()
        {
            LogicObjState curState = Owner.StateMgr.CurState;
            if (curState is AvatarIdleState)
            {
                ((AvatarIdleState)curState).Pause();
                _isPlaying = true;
            }
            else if (curState is AvatarFollowBuildingState)
            {
                ((AvatarFollowBuildingState)curState).Pause();
                _isPlaying = true;
            }
            // If the current state is neither idle nor follow-building, nothing is paused and no
            // action plays.
            if (!_isPlaying) return;
            bool played = false;
            if (_isPlaying)
            {
                // A warrior id of 0 only ever plays "play".
                if (warriorId == 0) {
                    played = PlayAnimationOnce("play");
                } else {
                    // Random.Range with integers excludes the upper bound, so this picks one of
                    // the four cases 0 to 3.
                    int state = Random.Range(0, 4);
                    switch (state)
                    {
                        case 0: played = PlayAnimationOnce("play");
                        break;
                        case 1: played = PlayAnimationOnce("hurt");
                        break;
                        case 2: played = PlayAnimationOnce("skill");
                        break;
                        case 3: played = PlaySkill();
                        break;
                    }

                }

                // If the chosen action could not start, the paused state is resumed at once rather
                // than waiting for Update.
                if (!played)
                {
                    ResumeState();
                }
            }
        }

        private bool PlaySkill()
        {
            // Reads the level-0 warrior config and launches the first listed skill whose level-0
            // spell config has IsPing set. It returns false when the list is null, empty or has no
            // such spell.
            WarriorConfig warriorConfig = ConfigsManager.Instance.GetWarriorConfig(warriorId, (ushort) 0);
            int[] ints = warriorConfig.skillDatas;
            if (ints != null)
            {
                int length = ints.Length;
                if (length > 0)
                {
                    for (int i = 0; i < length; i++)
                    {
                        int spellId = ints[i];
                        if (ConfigsManager.Instance.GetSpellConfig(spellId, 0).IsPing)
                        {
                            // The target point is 10 units ahead of the display object along its
                            // forward direction.
                            _animationComp.LaunchSkill(0, spellId, 0, Owner.DisplayObject.transform.forward * 10 + Owner.DisplayObject.transform.position);
                            return true;
                        }
                    }
                }

            }
            return false;
        }

        private void ResumeState()
        {
            LogicObjState curState = Owner.StateMgr.CurState;
            if (curState is AvatarIdleState)
            {
                ((AvatarIdleState)curState).Resume();
            }
            else if (curState is AvatarFollowBuildingState)
            {
                ((AvatarFollowBuildingState)curState).Resume();
            }
            // The flag is cleared even when the state was neither kind, which stops Update from
            // calling this again.
            _isPlaying = false;
        }
    }
}
