/*
 * Sets a UISprite's atlas and sprite name for any item-like GlobalType. SetIconType tests the
 * type's categories in a fixed order, takes the first match, looks up that category's config
 * through App.Instance.configMgr and copies its icon name. Fragments and souls resolve through the
 * config of the equipment or hero they belong to. A missing config is logged and leaves the sprite
 * as it was. Four atlases are assigned in the inspector, and gems share the equipment atlas.
 */
using UnityEngine;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2;
using LittleEmpire2.Base;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI.Utils;


public class ItemIcon : MonoBehaviour
{
	// Atlases of different type of item icon
	public UIAtlas ArtifactAtlas;
	public UIAtlas EquipAtlas;
	public UIAtlas CommonAtlas;
	public UIAtlas HeadAtlas;
	
	
	private UISprite _uiSprite;	// Cache
	
	
	private void Awake()
	{
		_uiSprite = GetComponent<UISprite>();
	}

	public void SetIconType(GlobalType type, int level = 0)
	{
		
		// Fetched again here in case this is called before Awake has cached the component.
		if (_uiSprite == null)
			_uiSprite = GetComponent<UISprite>();
		
		// Set the icon, according to the type
		if (type.IsArtifact())
		{
			PBArtifactConf artifactConf = App.Instance.configMgr.GetArtifactConf((int)type);
			if (artifactConf != null)
			{
				_uiSprite.atlas = ArtifactAtlas;
				_uiSprite.spriteName = artifactConf.icon;
			}
			else
				Logger.LogWarning("[ItemIcon] Failed to load config of artifact type: " + (int)type);
		}
		// Equipment
		else if (type.IsEquip())
		{
			PBEquipConf equipConf = App.Instance.configMgr.GetEquipConf((int)type);
			if (equipConf != null)
			{
				_uiSprite.atlas = EquipAtlas;
				_uiSprite.spriteName = equipConf.icon;
			}
			else
				Logger.LogWarning("[ItemIcon] Failed to load config of equip type: " + (int)type);
			
		}
		// Equipment fragment
		else if (type.IsEquipFragment())
		{
			PBEquipFragmentConf equipFragmentConf = App.Instance.configMgr.GetEquipFragmentConf((int)type);
			if (equipFragmentConf != null)
			{
				// A fragment shows the icon of its parent equipment, found through equipGid.
				PBEquipConf equipConf = App.Instance.configMgr.GetEquipConf(equipFragmentConf.equipGid);
				_uiSprite.atlas = EquipAtlas;
				_uiSprite.spriteName = equipConf.icon;
			}
			else
				Logger.LogWarning("[ItemIcon] Failed to load config of equip type: " + (int)type);
		}
		// Item
		else if (type.IsItem())
		{
			PBItemConf itemConf = App.Instance.configMgr.GetItemConf((int)type);
			if (itemConf != null)
			{
				_uiSprite.atlas = CommonAtlas;
				_uiSprite.spriteName = itemConf.icon;
			}
			else
				Logger.LogWarning("[ItemIcon] Failed to load config of item type: " + (int)type);
		}
		// Gem
		else if (type.IsGem())
		{
			PBGemConf gemConf = App.Instance.configMgr.GetGemConf((int)type);
			if (gemConf != null)
			{
				// level selects the entry in gemConf.levels; with the default of 0, the first
				// level's icon is used.
				PBGemLevelConf levelConf = gemConf.levels[level];
				if (levelConf != null)
				{
					_uiSprite.atlas = EquipAtlas;	// Gem's atlas is the same with equip's
					_uiSprite.spriteName = levelConf.icon;
				}
				else
					Logger.LogWarning("[ItemIcon] Failed to load config of gem type: " + (int)type + ", level: " + level);
			}
			else
				Logger.LogWarning("[ItemIcon] Failed to load config of gem type: " + (int)type);
		}
		// Artifact Fragment
		else if (type.IsArtifactFragment())
		{
			PBArtifactFragmentConf artifactFragmentConf = App.Instance.configMgr.GetArtifactFragmentConf((int)type);
			if (artifactFragmentConf != null)
			{
				_uiSprite.atlas = ArtifactAtlas;
				// The name is set before the adjustment call, which receives the sprite by
				// reference together with cutId.
				_uiSprite.spriteName = artifactFragmentConf.icon;
                //由于特定的绘制，这里需要进行一次特殊的计算
                UIUtils.ChangeArtifactIconByIndex(ref _uiSprite, artifactFragmentConf.cutId);
			}
			else
				Logger.LogWarning("[ItemIcon] Failed to load config of artifact fragment type: " + (int)type);
		}
		// Player prop
		else if (type.IsPlayerProp())
		{
			// The atlas is set before the name is chosen, so an unrecognised prop switches the
			// atlas but keeps the old sprite name.
			_uiSprite.atlas = CommonAtlas;
			
			if (type == GlobalType.Gold)
				_uiSprite.spriteName = "icon_gold";
			else if (type == GlobalType.Mojo || type == GlobalType.BindMojo)
				_uiSprite.spriteName = "icon_mojo";
            else if(type == GlobalType.ArenaScore)
                _uiSprite.spriteName = "icon_rank9";
			else
				Logger.Log("Unknown player-prop type GID: " + (int)type);
		}
		// Hero
		else if (type.IsHero() && HeadAtlas != null)
		{
			// When HeadAtlas is unassigned, a hero type fails both this test and the soul test and
			// ends in the unknown-type log.
			_uiSprite.atlas = HeadAtlas;
			
			// Unlike the soul branch, level is passed to this lookup; the atlas is already
			// switched even when the lookup fails.
			PBWarriorConf heroConf = App.Instance.configMgr.GetWarriorConf((int)type, level);
			if (heroConf != null)
				_uiSprite.spriteName = heroConf.icon;
			else
				Logger.Log("Unknown hero type GID: " + (int)type);
		}
		// Hero soul
		else if (type.IsHeroSoul() && HeadAtlas != null)
		{	
			PBSoulFragmentConf soulConf = App.Instance.configMgr.GetSoulConf((int)type);
			if (soulConf != null)
			{
				// A soul shows the icon of the hero it recruits, looked up at level 0.
				PBWarriorConf heroConf = App.Instance.configMgr.GetHeroConf(soulConf.recruitHeroId, 0);
				if (heroConf != null)
				{
					_uiSprite.atlas = HeadAtlas;
					_uiSprite.spriteName = heroConf.icon;
				}
				else
				{
					Logger.Log("Hero of soul config not found: " + soulConf.recruitHeroId);
				}
			}
			else
				Logger.Log("Soul conf not found: " + (int)type);
		}
		// Unknown type
		else
		{
			Logger.Log("Unknown type GID: " + (int)type);
		}
	}
}
