/*
 * Holds inspector-assigned objects for an equipment decomposition panel, an int-to-int material
 * dictionary and a nested IconData pair of type and damage value; its own methods have no
 * behaviour.
 */
using UnityEngine;
using System.Collections.Generic;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.HttpMsgSender;

public class EquipDecomposeFrameWrapper : MonoBehaviour 
{
	
	

	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public GameObject content;
	public GameObject Weapon;
	public GameObject Helmet;
	public GameObject Armor;
	public GameObject Decoration;
	public GameObject Gem;

	public class IconData
	{
		public int type;
		public int damageValue;
	}
	
	public GameObject[] Icons;
	public GameObject Gold;
	
	public Dictionary<int, int> MaterialDataDic = new Dictionary<int, int>();
	
	public const int cws = 4;
	void AddNewEquip(int type)
	{
	}
}
