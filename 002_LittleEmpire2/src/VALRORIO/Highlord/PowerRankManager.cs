using System;
using VALRORIO.Configs;
using VALRORIO.Data;

namespace VALRORIO.Highlord
{
	/// <summary>
	/// 英雄战力评级管理器
	/// </summary>
	public class PowerRankManager
	{
		/// <summary>
		/// The config.
		/// </summary>
		private PowerRankConf config;
		
		private PowerRankManager()
		{
		}
		
		private static readonly PowerRankManager instance = new PowerRankManager();
		public static PowerRankManager Instance
		{
			get
			{
				return instance;
			}
		}

		/// <summary>
		/// The config.
		/// </summary>
		public PowerRankConf Config
		{
			get
			{
				return config;
			}

			set
			{
				config = value;
			}
		}

		/// <summary>
		/// Computes the equip.
		/// </summary>
		/// <returns>The equip.</returns>
		/// <param name="equips">Pairs of equip id and level.</param>
		private float ComputeEquip(int[] equips)
		{
			if (equips == null)
				return 0;
			float result = 0;
			// The array holds pairs of id and level, so it must have an even length. An odd length
			// throws on the last pair.
			for (int i = 0; i < equips.Length; i += 2)
			{
				int equipId = equips[i];
				int equipLevel = equips[i + 1];
				
				int quality = ConfigsManager.Instance.GetEquipQuality(equipId);
				// The level is counted from zero, so level 0 still scores one step. For example,
				// with factor 2, quality 3 and quality factor 1, level 4 gives 2*3*1*5 = 30.
				result += config.equipFactor * quality * config.equipQualityFactor * (equipLevel + 1);
			}
			return result;
		}

		/// <summary>
		/// Computes the spell.
		/// </summary>
		/// <returns>The spell.</returns>
		/// <param name="hero">Hero.</param>
		private float ComputeSpell(HeroInfo hero)
		{
			int[] spells = hero.heroSkillInfo;
			if (spells == null)
				return 0;
			float result = 0;
			for (int i = 0; i < spells.Length; i += 2)
			{
				int spellIndex = 0;
				int spellId = spells[i];
				int spellLevel = spells[i + 1];
				// Only spells found in the hero's lookup add score. The index they map to must lie
				// within spellFactors.
				if (hero.Config.compositeSkillIndex.TryGetValue(spellId, out spellIndex))
				{
					result += config.spellFactors[spellIndex] * (spellLevel + 1);
				}
			}
			return result;
		}

		/// <summary>
		/// Computes the gem.
		/// </summary>
		/// <returns>The gem.</returns>
		/// <param name="gems">Gem data, three values per gem.</param>
		private float ComputeGem(int[] gems)
		{
			if (gems == null)
				return 0;
			float result = 0;
			// Each gem takes three values and only the third one, its level, is scored.
			for (int i = 0; i < gems.Length; i += 3)
			{
				int gemLevel = gems[i + 2];
				result += config.gemFactor * (gemLevel + 1);
			}
			return result;
		}

		/// <summary>
		/// Computes the artifact.
		/// </summary>
		/// <returns>The artifact.</returns>
		/// <param name="hero">Hero.</param>
		private float ComputeArtifact(HeroInfo hero)
		{
			int[] artifacts = hero.artifactData;
			if (artifacts == null)
				return 0;
			float result = 0;
			for (int i = 0; i < artifacts.Length; i += 2) 
			{
				int artifactId = artifacts[i];
				int artifactLevel = artifacts[i + 1];
				
				ArtifactConfig artifactConfig = ConfigsManager.Instance.GetArtifactConfig(artifactId, artifactLevel);

				// The square root damps large values. For example, 100 contributes 10 times the
				// factors times (level + 1).
				result += (float)(config.artifactScoreFactor * Math.Sqrt(artifactConfig.quality) * config.artifactLevelFactor * (artifactLevel + 1));

				HeroArtifactConfig heroArtifact = null;
				if (hero.Config.artifactConfig.TryGetValue(artifactId, out heroArtifact))
				{
					// An artifact only adds a combo bonus if it appears in the hero's own table.
					// The mapped index must lie within comboBonuses.
					int comboIndex = hero.Config.composeArtIndexMap[heroArtifact.artGid];
					result += config.comboBonuses[comboIndex];
				}
			}
			return result;
		}

		/// <summary>
		/// Computes the team.
		/// </summary>
		/// <returns>The team.</returns>
		/// <param name="hero">Hero.</param>
		/// <param name="memberIds">Army members.</param>
		private float ComputeTeam(HeroInfo hero, int[] memberIds)
		{
			int[] teamIds = hero.Config.builtUsed;
			float result = 0;
			
			// Each built team adds one combo bonus, looked up through the same index map as the
			// artifacts.
			Team[] teams = ConfigsManager.Instance.GetBuiltTeams(teamIds, memberIds);
			foreach (Team team in teams)
			{
				int comboIndex = hero.Config.composeArtIndexMap[team.defaultAvatar];
				result += config.comboBonuses[comboIndex];
			}
			return result;
		}

		/// <summary>
		/// Computes the hero.
		/// </summary>
		/// <returns>The hero.</returns>
		/// <param name="hero">Hero.</param>
		/// <param name="memberIds">Army members.</param>
		public float ComputeHero(HeroInfo hero, int[] memberIds)
		{
			float result = 0;
			// Every other term adds onto this base, so the total is the sum of independent parts.
			result += config.heroBaseScore + config.levelFactor * hero.level;
			result += ComputeEquip(hero.equipDatas);
			result += config.heroConfigFactor * hero.Config.maxStar;
			result += ComputeSpell(hero);
			result += ComputeGem(hero.equipGemDatas);
			result += ComputeArtifact(hero);
			result += ComputeTeam(hero, memberIds);	
			return result;
		}

		public float Compute(ArmyInfo army)
		{
			float result = 0;
			int[] memberIds = army.RecommandedBuildings;
			// The whole member id list goes with each warrior, so team bonuses can see everyone in
			// the army.
			foreach (WarriorInfo warrior in army.Warriors)
			{
				result += Compute(warrior, memberIds);
			}
			
			return result;
		}

		/// <summary>
		/// Compute the specified warrior.
		/// </summary>
		/// <param name="warrior">Warrior.</param>
		/// <param name="memberIds">Army members.</param>
		public float Compute(WarriorInfo warrior, int[] memberIds)
		{
			// The flags are checked in order, so a warrior that has more than one set is scored by
			// the first match only.
			if (warrior.isSoldier)
			{ // 小兵
				return config.GetSoldierPowerRank(warrior.libId, warrior.level);
			}
			else if (warrior.isMonster)
			{ // 怪物
				return config.GetMonsterPowerRank(warrior.libId, warrior.level);
			}
			else if (warrior.isHero)
			{ // 英雄 
				// This cast relies on a warrior with this flag always being a HeroInfo.
				return ComputeHero((HeroInfo) warrior, memberIds);
			}
			return 0;
		}

		/// <summary>
		/// Computes the user level.
		/// </summary>
		/// <returns>The user level.</returns>
		/// <param name="level">User level.</param>
		public float ComputeUserLevel(int level)
		{
			return config.userLevelFactor * (level + 1);
		}
	}
}
