/*
 * Names whom a tech applies to: heroes, soldiers or all.
 */
namespace VALRORIO.Data
{
    public enum TechTarget
    {
        Hero,
        Soldier,
        All
    }
}
