/*
 * Shows one stat change after an upgrade. InitItem writes the name and the old and new integer
 * values into three labels.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.UI.Utils;

public class PlayerUpgradeRaiseItem : MonoBehaviour
{
	public UILabel LabelName;
	public UILabel LabelOldValue;
	public UILabel LabelNewValue;
	

	
	void Awake()
	{
	}

	// Use this for initialization
	void Start ()
    {
	}

	public void InitItem( string name, int oldValue, int newValue )
	{
		LabelName.text = name;
		LabelOldValue.text = oldValue.ToString();
		LabelNewValue.text = newValue.ToString();
	}
}
