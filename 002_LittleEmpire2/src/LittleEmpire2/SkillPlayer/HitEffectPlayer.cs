/*
 * Spawns a named hit effect from Resources at a body part of the warrior this component is on.
 * boneType 1 places it at the first "Spine" match plus the warrior's chest offset, and 2 or 5 at
 * the first "Head" match plus the head offset. Any other value uses this object's own position.
 * The effect gets a Deleter component and is not parented to the bone.
 */
using System;
using LittleEmpire2.Base.ResMgr;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace LittleEmpire2.SkillPlayer
{
    public class HitEffectPlayer : MonoBehaviour
    {
        /// <summary>
        /// Filled on each Execute call with active child transforms by name; when names repeat, the
        /// first one found is kept.
        /// </summary>
        public Dictionary<String,Transform> boneDic = new Dictionary<string, Transform>();

        public HitEffectPlayer()
        {
        }

		/// <summary>
		/// Matches any part of the name and includes inactive children; this object comes first in
		/// the search, and it is also returned when nothing matches.
		/// </summary>
		public Transform FindTargetBone(string name)
		{
			Transform[] trans = this.GetComponentsInChildren<Transform>(true);
			foreach (Transform t in trans) {
				if (t.name.IndexOf(name) != -1) {
					return t;
				}
				
			}
            return transform;
		}
		
        public void Execute(string effectName, int boneType)
        {
            // A null or empty name spawns nothing.
            if (string.IsNullOrEmpty(effectName))
            {
                return;
            }

            Transform[] transforms = gameObject.GetComponentsInChildren<Transform>();

            foreach (Transform t in transforms)
            {
                if (!boneDic.ContainsKey(t.name))
                {
                    boneDic.Add(t.name, t);
                }
            }

            GameObject effectObj = Object.Instantiate(Resources.Load(effectName)) as GameObject;
            if (effectObj == null)
            {
                Logger.LogError( "effect is null, "+ effectName);
                return;
            }
            // The warrior config must be present because the chest and head offsets come from it.
            WarriorComp wc = this.GetComponent<WarriorComp>();
            com.zenmera.highlordserver.proto.config.PBWarriorConf confs = wc.conf;
            if (confs == null)
            {
                Logger.LogError("warrior conf is null, gid is " + wc.gid);
                return;
            }
            Transform parentBone = transform;
            switch (boneType)
            {
                case 1:
				    parentBone = FindTargetBone("Spine");
                    // The config offset is added in world space to the bone's current position.
                    effectObj.transform.position = parentBone.position + new Vector3(confs.chestPositionX, confs.chestPositionY, confs.chestPositionZ);
                    break;
                case 2:
                case 5:
				    parentBone = FindTargetBone("Head");
                    effectObj.transform.position = parentBone.position + new Vector3(confs.headPositionX, confs.headPositionY, confs.headPositionZ);

                    break;
                default:
                    effectObj.transform.position = parentBone.position;
                    break;
            }

            effectObj.AddComponent<Deleter>();
        }
    }
}
