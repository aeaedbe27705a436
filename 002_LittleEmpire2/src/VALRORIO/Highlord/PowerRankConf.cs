using System;
using System.Collections.Generic;
using VALRORIO.Data;

namespace VALRORIO.Highlord
{
	/// <summary>
	/// 战力评级，配置数据
	/// </summary>
	public class PowerRankConf
	{
		/// <summary>
		/// 玩家等级系数
		/// </summary>
		public float userLevelFactor;
		
		/// <summary>
		/// 英雄基础分
		/// </summary>
		public float heroBaseScore;
		
		/// <summary>
		/// 等级系数
		/// </summary>
		public float levelFactor;
		
		/// <summary>
		/// 装备系数
		/// </summary>
		public float equipFactor;
		
		/// <summary>
		/// 装备品阶系数
		/// </summary>
		public float equipQualityFactor;
		
		/// <summary>
		/// 英雄配置系数
		/// </summary>
		public float heroConfigFactor;
		
		/// <summary>
		/// 英雄技能系数
		/// </summary>
		public float[] spellFactors;
		
		/// <summary>
		/// 宝石系数
		/// </summary>
		public float gemFactor;
		
		/// <summary>
		/// 神器评分系数
		/// </summary>
		public float artifactScoreFactor;
		
		/// <summary>
		/// 神器等级系数
		/// </summary>
		public float artifactLevelFactor;
		
		/// <summary>
		/// 组合技加成
		/// </summary>
		public float[] comboBonuses;
		
		/// <summary>
		/// 小兵战力
		/// </summary>
		private readonly Dictionary<int, float[]> soldierPowers = new Dictionary<int, float[]>();

		/// <summary>
		/// 怪物战力
		/// </summary>
		private readonly Dictionary<int, MonsterPowerConf> monsterPowers = new Dictionary<int, MonsterPowerConf>();
		
		public PowerRankConf() 
		{
		}

		/// <summary>
		/// 获取小兵战力
		/// </summary>
		/// <returns>The soldier power rank.</returns>
		/// <param name="soldierId">Soldier id.</param>
		/// <param name="level">Level.</param>
		public float GetSoldierPowerRank(int soldierId, int level)
		{
			// Any failure here counts as zero power, whether the soldier id is unknown or the
			// level is past the end of its array.
			try 
			{
				// The level indexes the per-level array directly, so the array for a soldier must
				// hold one entry for each level from 0 up.
				return soldierPowers[soldierId][level];
			}
			catch (Exception)
			{
				return 0;
			}
		}
		
		/// <summary>
		/// 获取怪物战力
		/// </summary>
		/// <returns>The monster power rank.</returns>
		/// <param name="monsterId">Monster id.</param>
		/// <param name="level">Level.</param>
		public float GetMonsterPowerRank(int monsterId, int level) 
		{
			try
			{
				MonsterPowerConf conf = monsterPowers[monsterId];
				// Power grows linearly with level. For example, base 100 and growth 5 give 150 at
				// level 10.
				return conf.basePower + level * conf.growth;
			}
			catch (Exception)
			{
				return 0;
			}
		}
		
		/// <summary>
		/// 添加小兵战力配置
		/// </summary>
		/// <param name="soldierId">Soldier id.</param>
		/// <param name="powers">Power per level.</param>
		public void AddSoldierConf(int soldierId, float[] powers)
		{
			// A later call with the same id replaces the earlier array.
			soldierPowers[soldierId] = powers;
		}
		
		/// <summary>
		/// 添加怪物战力配置
		/// </summary>
		/// <param name="monsterId">Monster id.</param>
		/// <param name="basePower">Base power.</param>
		/// <param name="growth">Power per level.</param>
		public void AddMonsterConf(int monsterId, float basePower, float growth) 
		{
			MonsterPowerConf conf = new MonsterPowerConf();
			conf.basePower = basePower;
			conf.growth = growth;
			monsterPowers[monsterId] = conf;
		}
	}
	
	/// <summary>
	/// Monster power conf.
	/// </summary>
	internal class MonsterPowerConf
	{
		public float basePower;
		public float growth;
		
		public MonsterPowerConf()
		{
		}
	}
}
