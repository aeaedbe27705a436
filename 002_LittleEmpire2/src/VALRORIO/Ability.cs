using VALRORIO.Data;

namespace VALRORIO
{
	public class Ability
	{
		public AbilityType type;
		public float value;

		public Ability()
		{
		}
		
		public Ability(AbilityType type, float value)
		{
			this.type = type;
			this.value = value;
		}
		
		/// <summary>
		/// Determines whether this type is scale.
		/// </summary>
		/// <returns><c>true</c> if the specified type is a scale ability; otherwise, <c>false</c>.</returns>
		/// <param name="type">Ability type.</param>
		public static bool IsScaleAbilityType(AbilityType type)
		{
			// These types are the ones listed as scale abilities. Every other type is reported as
			// not a scale.
			switch (type)
			{
			case AbilityType.throughAttackScale:
			case AbilityType.coolDownScale:
			case AbilityType.moveSpeedScale:
			case AbilityType.violenceScale:
			case AbilityType.hpScale:
			case AbilityType.attackScale:
			case AbilityType.apScale:
			case AbilityType.physicalArmorScale:
			case AbilityType.magicArmorScale:
			case AbilityType.healScale:
				return true;
				
			default:
				return false;
			}
		}
	}
}
