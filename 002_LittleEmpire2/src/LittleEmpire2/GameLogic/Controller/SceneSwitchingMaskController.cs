using UnityEngine;

namespace LittleEmpire2.GameLogic.Controller
{
    /// <summary>
    /// Has no behaviour of its own.
    /// </summary>
    public class SceneSwitchingMaskController : MonoBehaviour
    {
        // Use this for initialization
        void Start() {
	    
	    }
	
	    // Update is called once per frame
	    void Update() {
    	
	    }
    }
}
