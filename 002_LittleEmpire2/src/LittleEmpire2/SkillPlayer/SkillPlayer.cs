/*
 * Plays one skill on the caster by cross-fading the skill's animation, scheduling one weapon
 * release per configured weapon with Invoke, and then returning the caster to idle. StartSkill
 * must run first, because it stores the skill, the other object and the kill flag in fields that
 * the timed StartWeapon and FinishSkill callbacks read later. Each release either applies hit, end
 * and flag effects at once or spawns a projectile whose WeaponComp flies to the other object.
 */
using System;
using com.zenmera.highlordserver.proto.config;

namespace LittleEmpire2.SkillPlayer
{
	public class SkillPlayer : UnityEngine.MonoBehaviour
	{
		private UnityEngine.GameObject attacker;

		private PBSkillConf skill;

		/// <summary>
		/// True only when a looped second clip was queued. FinishSkill then cuts to idle at once,
		/// because a queued idle would wait behind a loop that never ends.
		/// </summary>
		private bool isCrossFadeQueued;

		private float crossTime = 0.2f;

		private bool bKillTarget = true;

		public SkillPlayer()
		{
		}

		/// <summary>
		/// Needs both clips to exist; if either is missing it returns without playing anything and
		/// isCrossFadeQueued stays false.
		/// </summary>
		public void PlayDoubleAnimationWithSecoundLooped(string animationName, string animationName2)
		{
			if (null == animation || null == animation[animationName] || null == animation[animationName2])
			{
				return;
			}
			
			animation.CrossFade(animationName, this.crossTime);
			animation[animationName2].wrapMode = UnityEngine.WrapMode.Loop;
			animation.CrossFadeQueued(animationName2, this.crossTime);
			this.isCrossFadeQueued = true;
		}

		public void StartSkill(PBSkillConf skill, UnityEngine.GameObject attacker, bool bKillTarget)
		{
			this.isCrossFadeQueued = false;
			this.skill = skill;
			this.attacker = attacker;
			this.bKillTarget = bKillTarget;
			if(null != animation[skill.animation])
			{
				animation.CrossFade(skill.animation);
			}
			
			// A comma in skill.animation names two clips, for example "attack,hold": the first
			// plays and the second loops after it. Text without a comma is treated as a single
			// clip.
			string[] animationNames = skill.animation.Split(new char[]
			{
				','
			});
			if (animationNames.Length > 1)
			{
				this.PlayDoubleAnimationWithSecoundLooped(animationNames[0], animationNames[1]);
			}
			else
			{
				Logger.Log("animationNames[0]_" + skill.gid + skill.animation); 
				animation.CrossFade(animationNames[0], this.crossTime);
			}
			
			int weaponCount = skill.levelConfs[0].weaponsCount;
			float totalTime = skill.attackTotalTime;
			float weaponRepeatDelayTime = skill.levelConfs[0].weaponRepeatDelayTime;
			// The attack total time read above is replaced here. With attackDoTime 0.5, a repeat
			// delay of 0.2 and 3 weapons, totalTime is 1.1 s.
			totalTime = skill.attackDoTime + weaponRepeatDelayTime * (float)weaponCount;
			// Schedules weaponCount calls counting down. For the example above they fire at 1.1,
			// 0.9 and 0.7 s, so the last release shares its time with FinishSkill. A count of 0
			// schedules no release, and FinishSkill runs at attackDoTime.
			while (weaponCount > 0)
			{
				base.Invoke("StartWeapon", skill.attackDoTime + weaponRepeatDelayTime * (float)weaponCount);
				weaponCount--;
			}
			base.Invoke("FinishSkill", totalTime);
		}

		private void StartWeapon()
		{
			// Without a HitEffectPlayer on the stored object, this release does nothing, not even
			// spawn a projectile.
			if(null == attacker.GetComponent<HitEffectPlayer>())
			{
				return;
			}
			// No flyEffect means an instant hit: effects go straight onto the stored object
			// instead of onto a projectile.
			if(string.IsNullOrEmpty(this.skill.flyEffect))
			{
				bool isPlayHurt = false;
				if(!string.IsNullOrEmpty(skill.hitEffect))
				{
					HitEffectPlayer hitEffectPlayer = attacker.GetComponent<HitEffectPlayer>();
					hitEffectPlayer.Execute(this.skill.hitEffect, (int)this.skill.hitBone);
					attacker.GetComponent<WarriorComp>().PlayHurt();
				}
				if (!string.IsNullOrEmpty(this.skill.endEffect))
				{
					var gameObject = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(this.skill.endEffect)) as UnityEngine.GameObject;
					gameObject.transform.position = attacker.transform.position + new UnityEngine.Vector3(0, 0.01f);
					gameObject.AddComponent<Deleter>();
				}
				// For each flag with a config, a self-targeted skill shows the flag on the stored
				// object, and any other target group shows it on this object. The stored object's
				// PlayHurt in this loop runs at most once: only on the first flag, and only when
				// that flag did not take the other-group branch.
				foreach (var effect in skill.levelConfs[0].effects)
				{
					foreach (var flag in effect.flags)
					{
						var flagEffectConfig = App.Instance.configMgr.GetFlagEffectConf(flag);
						if(flagEffectConfig != null)
						{
            
							if (this.skill.targetGroupEnum == PBTargetGroup.self)
							{
								HitEffectPlayer hitEffectPlayer = attacker.GetComponent<HitEffectPlayer>();
								hitEffectPlayer.Execute(flagEffectConfig.effectName, flagEffectConfig.mountType);
								attacker.GetComponent<WarriorComp>().FlagOn(flag);
							}
							else
							{
								HitEffectPlayer hitEffectPlayer = GetComponent<HitEffectPlayer>();
								hitEffectPlayer.Execute(flagEffectConfig.effectName, flagEffectConfig.mountType);
								GetComponent<WarriorComp>().FlagOn(flag);
								isPlayHurt = true;
							}
						}
						if(!isPlayHurt)
						{
							attacker.GetComponent<WarriorComp>().PlayHurt();
						}
						isPlayHurt = true;
					}
				}
			}
			else
			{
			    // The config axes are swapped and negated for the spawn offset: X goes to -z, Z
			    // goes to -x and Y stays up. Only the first entry of each array is used.
			    UnityEngine.Vector3 originPos =
			        new UnityEngine.Vector3(-this.skill.weaponStartPositionZs[0],
			                                this.skill.weaponStartPositionYs[0],
			                                -this.skill.weaponStartPositionXs[0]);
				UnityEngine.GameObject weapon = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(this.skill.flyEffect), transform.position + originPos, 
			                    UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
			                
			    WeaponComp weaponComp = weapon.AddComponent<WeaponComp>();
			    // pathType values 1 to 4 pick the flight path. Any other value leaves the added
			    // WeaponComp without an updator, so its Update does nothing.
			    if (this.skill.pathType == 1)
			    {
			        weaponComp.InitWeapon(attacker, this.skill, WeaponComp.WeaponFlyPathType.straight);
			    }
			    else if (this.skill.pathType == 2)
			    {
			        weaponComp.InitWeapon(attacker, this.skill, WeaponComp.WeaponFlyPathType.gravity);
			    }
			    else if (this.skill.pathType == 3)
			    {
			        weaponComp.InitWeapon(attacker, this.skill, WeaponComp.WeaponFlyPathType.skyFall);
			    }
			    else if (this.skill.pathType == 4)
			    {
			        weaponComp.InitWeapon(attacker, this.skill, WeaponComp.WeaponFlyPathType.electricArc);
			    }
			}

			// This one skill id hides the caster; FinishSkill sets it active again.
			if(this.skill.gid == 40000010)
			{
				gameObject.SetActive(false);
			}
		}

		private void FinishSkill()
		{
			// When bKillTarget is set, the stored object plays its dead clip once.
			if(this.bKillTarget && null != attacker.animation)
			{
				attacker.animation.wrapMode = UnityEngine.WrapMode.Once;
				attacker.animation.CrossFade("dead");
			}
			
			// Otherwise idle is queued to start after the single skill clip finishes.
			if (this.isCrossFadeQueued)
			{
				this.gameObject.animation.CrossFade("idle");
			}
			else
			{
				this.gameObject.animation.CrossFadeQueued("idle");
			}
			// Set after the cross-fade call, so idle keeps looping once it starts.
			this.gameObject.animation["idle"].wrapMode = UnityEngine.WrapMode.Loop;
			this.gameObject.SetActive(true);
		}
	}
}
