/*
 * Gives monsters a self-illuminated look on top of the character loader: when a skinned mesh
 * exists, its material gets a 0.8 grey tint and a box collider is added.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    public class MonsterLoader : CharacterLoader
    {
        public MonsterLoader(string ctrlName, int type) : base(ctrlName, type) { }

        protected override void Initiated(GameObject holder)
        {
            SkinnedMeshRenderer render = holder.GetComponentInChildren<SkinnedMeshRenderer>();
            if (null != render)
            {
                render.sharedMaterial.shader = Shader.Find("Self-Illumin/Diffuse");
                render.sharedMaterial.color = new UnityEngine.Color(0.8f, 0.8f, 0.8f, 1f);
            }
            AddBoxCollider(holder);
        }
    }
}
