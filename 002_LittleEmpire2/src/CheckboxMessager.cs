using UnityEngine;

using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.App;

public class CheckboxMessager : MonoBehaviour {

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () {
		
	} 

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {
	
	}
}
