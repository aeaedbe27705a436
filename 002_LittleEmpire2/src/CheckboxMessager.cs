using UnityEngine;

using LittleEmpire2.GameLogic.UI.Utils;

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
