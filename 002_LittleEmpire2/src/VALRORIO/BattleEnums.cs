/*
 * Battle enums for stats, attack and damage kinds, target sides, battle modes and unit kinds, plus
 * an internal interface with one Update method.
 */
namespace VALRORIO
{
    /// <summary>
    /// No member sets a number, so each value is its position from 0; a member inserted in the
    /// middle changes the number of every member after it.
    /// </summary>
    public enum AbilityType
    {
        hp,
        physicalArmor,
        magicArmor,
        damageFree,
        attack,
        ap,
        realPhysical,
        realMagic,
        killToHeal,
        autoHp,
        poison,
        critical,
        miss,
        shoot,
        tenacity,
        throughAttackScale,
        coolDownScale,
        moveSpeedScale,
        violenceScale,
        hpScale,
        attackScale,
        apScale,
        physicalArmorScale,
        magicArmorScale,
        healScale,
        energy,
        energyRestorePerSec,
        energyRestorePerKill,
        energyReduce,
        faint,
        stone,
        interruptPower,
        steelArmorPower,
        shield
    }

    public enum AttackType
    {
        physical,
        magic
    }

    public enum BattleMode
    {
        PVE,
        PVP
    }

    public enum DamageType
    {
        Normal,
        Critical
    }

    public enum TargetGroup
    {
        self,
        enemy
    }

    /// <summary>
    /// Updatable is internal, so only code in the same assembly can implement or use it.
    /// </summary>
    internal interface Updatable
    {
        void Update();
    }

    public enum WarriorCategory
    {
        Soldier,
        Hero,
        Monster,
        Wall,
        Block
    }
}
