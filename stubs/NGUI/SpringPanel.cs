// Stands in for the UI kit's SpringPanel: eases a panel's local position to a target, a bit more of
// the remaining way each frame.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public Vector3 target;

    /// <summary>How fast the panel closes in: the share of the way left covered per second grows with it.</summary>
    public float strength = 10f;

    /// <summary>
    /// Starts (or retargets) the spring on go.
    /// </summary>
    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPanel>();
        }
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    private void Update()
    {
        float t = 1f - (float)System.Math.Exp(-strength * Time.deltaTime);
        Vector3 p = Vector3.Lerp(transform.localPosition, target, t);
        if ((p - target).sqrMagnitude < 0.0001f)
        {
            p = target;
            enabled = false;
        }
        transform.localPosition = p;
    }
}
