/*
 * Shows one unlock entry. InitItem fills the name and description, and hides the arrow when the
 * name is null or empty.
 */
using UnityEngine;

public class PlayerUpgradeUnlockItem : MonoBehaviour
{
	public UISprite GOArrow;
	public UILabel LabelName;
	public UILabel LabelDescription;
	

	
	void Awake()
	{
	}

	// Use this for initialization
	void Start ()
    {
	}

	public void InitItem( string name, string value )
	{
		GOArrow.enabled = !string.IsNullOrEmpty(name);
		LabelName.text = name;
		LabelDescription.text = value;
	}
}
