/*
 * Exposes a public method that destroys this component's GameObject.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.Controller
{
    public class SelfDestroyController : MonoBehaviour
    {
        public void DestroySelf()
        {
            MonoBehaviour.Destroy(gameObject);
        }
    }
}
