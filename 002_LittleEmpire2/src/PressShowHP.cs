/*
 * Copies the press state into the static HPComp.SHOW_HP_TEXT flag.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;

public class PressShowHP : MonoBehaviour {
	void OnPress(bool state)
    {
        HPComp.SHOW_HP_TEXT = state;
    }
}
