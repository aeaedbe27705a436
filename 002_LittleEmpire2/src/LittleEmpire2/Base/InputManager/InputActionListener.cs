namespace LittleEmpire2.Base.InputManager
{
public class InputActionListener
{
    public delegate void InputActionCallBack(InputAction inputAction);
    public InputActionCallBack inputActionCallBack;
    /// <summary>
    /// The default 0 equals InputActionPrior.PriorityPopUpPanel.
    /// </summary>
    public int priority = 0;
    public bool isValid;
    /// <summary>
    /// Actions this listener receives; left at 0 it receives all of them.
    /// </summary>
    public IA_Flag enabledInputActions = 0;
}
}
