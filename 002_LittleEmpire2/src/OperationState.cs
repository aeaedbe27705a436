/// <summary>
/// Press state of a held list item: OperationNone while the hold timer runs, OperationPressed once
/// the hold has lasted long enough, OperationRelease after the press ends.
/// </summary>
public enum OperationState
{
    OperationNone,
    OperationPressed,
    OperationRelease
}
