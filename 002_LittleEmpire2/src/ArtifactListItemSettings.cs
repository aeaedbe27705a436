/*
 * Holds an enhance-mode flag taken from a boxed bool argument.
 */
using UnityEngine;

public class ArtifactListItemSettings : MonoBehaviour
{
	public bool IsEnhanceMode;
	
	public void SetEnhanceMode(object settings)
	{
		IsEnhanceMode = (bool)settings;
	}
}
