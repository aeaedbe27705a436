/*
 * Holds the name, level and count labels and the icon sprite of a soldier icon for other code to
 * assign and fill; its Start and Update methods are empty.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.LogicObjs;

using UnityEngine;

using Pathfinding;
using Pathfinding.Serialization.JsonFx;

using com.zenmera.highlordserver.proto.config;

public class SoldierIconItem : MonoBehaviour 
{
    public UILabel SName;
    public UILabel SLevel;
    public UILabel SCount;
    public UISprite SIcon;

    // Use this for initialization
    void Start () {

	}
	
	// Update is called once per frame
    void Update()
    {

	}
}
