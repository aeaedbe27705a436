/*
 * Kinds of health change display: a gain or loss from a warrior or hero, a miss, a skill or a
 * buff.
 */
namespace LittleEmpire2.GameLogic.LogicObjs
{
    public enum EHPShowType
    {
        eIncreaseHpByWarrior,
        eDecreaseHpByWarrior,
        eIncreaseHpByHero,
        eDecreaseHpByHero,
        eMiss,
        eSkill,
        eBuff
    }
}
