/*
 * Assigns RenderQueue to the material of every child renderer at start and destroys those
 * materials when this component is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class RenderQueueController : MonoBehaviour {
    public int RenderQueue = 4000;
    private List<Material> m_mtrlClone = new List<Material>();

	void Start () {
        Renderer[] lstRender = this.gameObject.GetComponentsInChildren<Renderer>();
        foreach (Renderer render in lstRender)
        {
            // Reading Renderer.material gives the renderer its own material instance, which is why
            // OnDestroy destroys them.
            Material mtrl = render.material;

            mtrl.renderQueue = RenderQueue;
            m_mtrlClone.Add(mtrl);
        }
	}

    void OnDestroy()
    {
        foreach (Material mtrl in m_mtrlClone)
        {
            Object.DestroyImmediate(mtrl);
        }
        m_mtrlClone.Clear();
    }
}
