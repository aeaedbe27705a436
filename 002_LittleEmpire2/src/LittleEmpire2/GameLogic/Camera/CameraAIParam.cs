/*
 * Empty base for Active's parameter; each AI casts it to its own subtype.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.Camera
{
    public abstract class CameraAIParam
    {
    }
}
