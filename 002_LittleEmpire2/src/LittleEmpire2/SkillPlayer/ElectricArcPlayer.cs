/*
 * Draws a flickering arc with a two-point LineRenderer from this object to a target position.
 * LaunchElectricArc enables the line and schedules CloseArc after finishTime seconds. While the
 * line is enabled, Update moves both endpoints each frame and gives the texture a random
 * horizontal offset every reTexTime seconds.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace LittleEmpire2.SkillPlayer
{
    public class ElectricArcPlayer : MonoBehaviour {
        #region 场景对象

        public LineRenderer electricArc;

        #endregion

        #region 运行时变量

        private Vector3 m_TargetPosition = Vector3.zero;
        private float m_UpdateTexTimer = 0;

        #endregion

        #region 配置变量

        public float      reTexTime  = 0.1f;
        public float      finishTime = 2.0f;

        #endregion

        #region MonoBehavior Method

        void Awake () 
        {
            if (null == electricArc) {
                // Falls back to a LineRenderer on the same object when none is assigned.
                electricArc = GetComponent<LineRenderer>();
            }
        }
	
        // Use this for initialization
        void Start () {
	
        }
	
        // Update is called once per frame
        void Update ()
        {
            if (null != electricArc && electricArc.enabled) {
                // The start point follows this transform each frame, so the arc stays attached if
                // its owner moves.
                electricArc.SetPosition(0, electricArc.transform.position);
                electricArc.SetPosition(1, m_TargetPosition);
                // The timer only counts while the line is enabled; with reTexTime 0.1 at 60 fps
                // the offset changes about every 7 frames.
                if (m_UpdateTexTimer > reTexTime) {
                    m_UpdateTexTimer = 0;
                    // The offset is set on the shared material, so every renderer using that
                    // material flickers with it.
                    electricArc.sharedMaterial.mainTextureOffset =
                        new Vector2(UnityEngine.Random.value, electricArc.sharedMaterial.mainTextureOffset.y);
                }
                else {
                    m_UpdateTexTimer += Time.deltaTime;
                }
            }
        }
        #endregion

        public void LaunchElectricArc(Vector3 targetPos)
        {
            Invoke("CloseArc", finishTime);
            m_TargetPosition = targetPos;
            electricArc.enabled = true;
        }

        private void CloseArc()
        {
            electricArc.enabled = false;
        }
    }
}
