/*
 * Groups the bone, animation and texture objects of one resource. IsValid requires all three to be
 * non-null.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript
{
    public class ResourcePieces
    {
        public Object boneObject;
        public Object animationObject;
        public Object textureObject;

        public bool IsValid { get { return boneObject != null && animationObject != null && textureObject != null; } }
    }
}
