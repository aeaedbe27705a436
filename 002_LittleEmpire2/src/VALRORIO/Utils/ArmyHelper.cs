/*
 * Turns WarriorInfo records into Warrior or Hero objects. CreateAll first builds one shared
 * ArmyInfo from all the infos, so each new warrior can receive that army's tech segment.
 * CreateSingle passes no army, so no tech is applied. A null array yields null.
 */
using VALRORIO.Data;

namespace VALRORIO.Utils
{
	public class ArmyHelper
	{
		public ArmyHelper()
		{

		}


		// Create warriors from the given warriorInfo
		public static Warrior[] CreateAll(WarriorInfo[] warriorInfo)
		{
			if (warriorInfo != null)
			{
				int[] warriorIds = new int[warriorInfo.Length];
				for (int i = 0; i < warriorInfo.Length; i++)
				{
					warriorIds[i] = warriorInfo[i].libId;
				}

				ArmyInfo techTree = new ArmyInfo(0, null, warriorIds);

				foreach (WarriorInfo info in warriorInfo)
				{
					techTree.AddWarrior(info);
				}

				Warrior[] warriors = new Warrior[warriorInfo.Length];
				for (int i = 0; i < warriors.Length; i++)
				{
					warriors[i] = CreateWarrior(warriorInfo[i], techTree, 0, false);
				}

				return warriors;
			}

			return null;
		}

		public static Warrior CreateSingle(WarriorInfo info) {

			return CreateWarrior(info, null, 0, false);
		}
		
		// Create new warriors
		// 'warriorInfo' passed from Chapter, no need to create new one
		public static Warrior CreateWarrior(WarriorInfo info, ArmyInfo army, int armyId, bool fromSpell = false)
		{
			Warrior warrior;
			if (info is HeroInfo)
			{
				HeroInfo hero = (HeroInfo)info;
				warrior = new Hero(armyId, hero);
			}
			else
			{
				warrior = new Warrior(armyId, info);
			}


			// Compute capability
			warrior.UpdateAbilities();


			// Apply the army's tech segment for this warrior
			if (!fromSpell && army != null)
			{
				// Reached only when the warrior is not from a spell and an army was given; a
				// techId with no segment leaves the warrior as UpdateAbilities set it.
				TechSegment tech = army.GetTechSegment(info.techId);
				if (tech != null)
				{
					tech.Affect(warrior);
				}
			}

			// OnInitiated runs last and may receive a null army, as it does from CreateSingle.
			warrior.OnInitiated(army);


			return warrior;
		}
	}
}
