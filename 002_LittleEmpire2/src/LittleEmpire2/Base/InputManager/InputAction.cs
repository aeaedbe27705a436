/*
 * Input gestures as objects: each concrete InputAction subclass sets its ActionID from
 * InputActionID in its constructor and carries the positions that gesture needs, and
 * InputActionListener hands these to its callback as InputAction. InputActionPrior gives the
 * priority levels a listener's priority field can hold.
 */
using UnityEngine;

namespace LittleEmpire2.Base.InputManager
{
/// <summary>
/// No id here takes 6 to 9; two-point gestures start at 10, and the debug-tool id follows at 14.
/// </summary>
public class InputActionID
{
    public const int ActionInputNone = 0;
    public const int ActionInputOnePointClick = 1;
    public const int ActionInputOnePointDoubleClick = 2;
    public const int ActionInputOnePointDrag = 3;
    public const int ActionInputOnePointDragExit = 4;
    public const int ActionInputOnePointPress = 5;
    public const int ActionInputTwoPointClick = 10;
    public const int ActionInputTwoPointDoubleClick = 11;
    public const int ActionInputTwoPointDrag = 12;
    public const int ActionInputTwoPointDragExit = 13;
    public const int ActionInputShowDebugTool = 14;
}
public class InputActionPrior
{
    public const int PriorityPopUpPanel  = 0;
    public const int PriorityDebugTool = 1;
    public const int PriorityMain = 2;
    public const int PriorityGuide = 3; 
}

/// <summary>
/// ActionID starts at 0, which is ActionInputNone, until a subclass constructor overwrites it, and
/// IsEaten starts false on every new action.
/// </summary>
public abstract class InputAction
{
    public int ActionID = 0; 
    public bool IsEaten = false;

    protected InputAction() 
    {

    }
}


/// <summary>
/// The concrete actions are internal, so outside this assembly they are seen only as InputAction
/// and told apart by ActionID.
/// </summary>
internal class IA_OnePointPress : InputAction
{
    public Vector2 startPosition;
    public IA_OnePointPress():base()
    {
        ActionID = InputActionID.ActionInputOnePointPress;
    }
}

internal class IA_OnePointClick : InputAction
{
    public Vector2 position;
    public IA_OnePointClick():base()
    {
        ActionID = InputActionID.ActionInputOnePointClick;
    }

}


internal class IA_OnePointDoubleClick : InputAction
{
    public Vector2 position;
    public IA_OnePointDoubleClick():base()
	{
		ActionID = InputActionID.ActionInputOnePointDoubleClick;
	}
}

internal class IA_OnePointDrag : InputAction
{

    public Vector2 deltaDelta;
    public Vector2 position;
    public float eclapsedTime;
    public IA_OnePointDrag():base()
	{
		ActionID = InputActionID.ActionInputOnePointDrag;
	}
}


internal class IA_OnePointDragExit : InputAction
{
    public Vector2 position;
    public IA_OnePointDragExit():base()
	{
		ActionID = InputActionID.ActionInputOnePointDragExit;
	}
}

internal class IA_TwoPointClick : InputAction
{
    /// <summary>
    /// Two-point actions keep one field per finger, suffixed 0 and 1.
    /// </summary>
    public Vector2 position0;
    public Vector2 position1;
    public IA_TwoPointClick():base()
	{
		ActionID = InputActionID.ActionInputTwoPointClick;
	}
}


internal class IA_TwoPointDoubleClick : InputAction
{
    public Vector2 position0;
    public Vector2 position1;
    public IA_TwoPointDoubleClick():base()
	{
		ActionID = InputActionID.ActionInputTwoPointDoubleClick;
	}
}


internal class IA_TwoPointDrag : InputAction
{
    public Vector2 position0;
    public Vector2 position1;
    public Vector2 deltaDelta0;
    public Vector2 deltaDelta1;
    public float oldDistance;
    public float distance;
    public IA_TwoPointDrag():base()
	{
		ActionID = InputActionID.ActionInputTwoPointDrag;
	}
}


internal class IA_TwoPointDragExit : InputAction
{
    public Vector2 position0;
    public Vector2 position1;
    public IA_TwoPointDragExit():base()
	{
		ActionID = InputActionID.ActionInputTwoPointDragExit;
	}
}

/// <summary>
/// Carries no data; only its ActionID tells it apart.
/// </summary>
internal class IA_ShowDebugTool : InputAction
{
    public IA_ShowDebugTool()
        : base()
    {
        ActionID = InputActionID.ActionInputShowDebugTool;
    }
}
}
