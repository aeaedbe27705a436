/*
 * Positions a unit's model in the battle scene. Outside the run-to-position phase, Update pins the
 * model to the warrior's start point on the ground each frame. During that phase it slides along x
 * at 1.5 units per second, away from the load-time position, capped at 4.96 units. Other callers
 * can move it instantly, or tween it with iTween along a straight line, a given path or a raised
 * three-point arc.
 */
using System;
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    public class MoveComp : LogicObjComp
    {
        private Vector3 mStartPosition;

        private VALRORIO.Warrior mWarrior;

        public MoveComp()
        {

        }

        public void Initiate(VALRORIO.Warrior warrior)
        {
            mWarrior = warrior;
        }

        /// <summary>
        /// Runs every frame, so it overrides any other position change made in the same frame.
        /// </summary>
        void Update()
        {
            // 巡逻状态
            if (LittleEmpire2.GameLogic.GameState.Battle3DState.battleState != LittleEmpire2.GameLogic.GameState.Battle3DState.EBattleState.eRunToPosition)
            {
                MoveTo(new Vector3(mWarrior.StartXWorld, 0f, mWarrior.StartZWorld));
            }
            // 进度控制状态
            else
            {
                // 当前位置
                Vector3 curPos = Owner.DisplayObject.transform.position;
                // 移动方向
                Vector3 moveDir = mWarrior.IsOpposite ? Vector3.right : -Vector3.right;
                // 移动目标
                Vector3 target = curPos + moveDir * Time.deltaTime * 1.5f;
                // 已经移动的半值
                float halfLengthMoved = Math.Abs((target - mStartPosition).x);
                // The distance is measured from the position at load time, not the previous frame.
                // For example, at 60 frames per second each step is about 0.025, so the cap is
                // reached after roughly 3.3 seconds, and the model then stays at the capped point.
                if (halfLengthMoved > 4.96f)
                {
                    Vector3 offset = mWarrior.IsOpposite ? new Vector3(4.96f, 0, 0) : new Vector3(-4.96f, 0, 0);
                    MoveTo(mStartPosition + offset);
                }
                else
                {
                    MoveTo(target);
                }
            }
        }

        protected override void OnResLoaded(GameObject go)
        {
            base.OnResLoaded(go);

            // Records where the model was when its resources loaded; the run phase measures its
            // capped slide from this point.
            mStartPosition = go.transform.position;
        }

        public void MoveTo(Vector3 dest)
        {
            if (null == Owner.DisplayObject)
            {
                return;
            }

            Owner.DisplayObject.transform.position = dest;
        }

        public void MoveToInTime(Vector3 pDestPos, float pTime)
        {
            if (null == Owner.DisplayObject)
            {
                return;
            }

            // A linear iTween move; orienttopath also turns the model to face the direction of
            // travel.
            iTween.MoveTo(Owner.DisplayObject, iTween.Hash("position", pDestPos, "time", pTime, "easetype", iTween.EaseType.linear, "orienttopath", true));
        }

        public void MoveToAtPath(Vector3[] path, float pTime)
        {
            if (null == Owner.DisplayObject)
            {
                return;
            }

            iTween.MoveTo(Owner.DisplayObject, iTween.Hash("path", path, "time", pTime, "easetype", iTween.EaseType.linear, "orienttopath", true));
        }

        /// <summary>
        /// 飞向目的地
        /// </summary>
        /// <param name="pDestPos"></param>
        public void MoveToOnParabola(Vector3 pDestPos, float pTime, float pHeight = 2)
        {
            if (null == Owner.DisplayObject)
            {
                return;
            }

            // 抛物线最高点
            Vector3 mid = Vector3.Lerp(Owner.DisplayObject.transform.position, pDestPos, 0.5f);
            mid += Vector3.up * pHeight;

            // From (0, 0, 0) to (4, 0, 0) with the default height of 2, the middle point is (2, 2,
            // 0), and iTween moves the model along a curved path through the three points.
            Vector3[] path = new Vector3[] { Owner.DisplayObject.transform.position, mid, pDestPos };
            iTween.MoveTo(Owner.DisplayObject, iTween.Hash("path", path, "time", pTime, "easetype", iTween.EaseType.linear, "orienttopath", true));
        }
    }
}
