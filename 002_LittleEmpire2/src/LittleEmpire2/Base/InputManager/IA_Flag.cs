namespace LittleEmpire2.Base.InputManager
{
/// <summary>
/// Bits a listener ORs into InputActionListener.enabledInputActions to receive only those actions.
/// One bit per one-point InputActionID; ONE_POINT_DRAG_OPERATION admits the drags made while
/// InputMgr.bCanDragScene is set, ONE_POINT_DRAG the others.
/// </summary>
[System.Flags]
public enum IA_Flag
{
    ONE_POINT_CLICK = 1 << InputActionID.ActionInputOnePointClick,
    ONE_POINT_DRAG = 1 << InputActionID.ActionInputOnePointDrag,
    ONE_POINT_DRAG_EXIT = 1 << InputActionID.ActionInputOnePointDragExit,
    ONE_POINT_PRESS = 1 << InputActionID.ActionInputOnePointPress,
    ONE_POINT_DRAG_OPERATION = 1 << 6,
}
}
