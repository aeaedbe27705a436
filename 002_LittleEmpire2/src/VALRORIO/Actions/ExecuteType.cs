/*
 * Names when an action runs: on finish, once per second, or always.
 */
namespace VALRORIO.Actions
{
    public enum ExecuteType
    {
        OnFinished,
        PerSecond,
        Always
    }
}
