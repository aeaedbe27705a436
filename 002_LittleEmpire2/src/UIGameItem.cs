/*
 * Wraps an equipment, gem or item view, or a bare gem id and level, into one display record.
 * Quality, icon and localized name are looked up from config, and Count comes from the view or the
 * caller. Sorting uses Order alone.
 */
using System;
using LittleEmpire2;
using LittleEmpire2.Base.ResMgr;
using com.zenmera.highlordserver.proto.config;
using com.zenmera.highlordserver.proto.view;

public class UIGameItem : IComparable
{
	public int Order;

	public int Quality;

	public string Icon;

	public string Name;

	public int Count;

	public int Gid;

	public long Id;

	public PBViewEquip Equip;

	public PBViewGem Gem;

	public PBViewItem Item;

	/// <summary>
	/// Count starts at 1 and a nonzero count replaces it; Order stays 0.
	/// </summary>
	public UIGameItem(PBViewEquip equip, int count = 0)
	{
		Equip = equip;
		Gem = null;
		Item = null;
		PBEquipConf equipConf = App.Instance.configMgr.GetEquipConf(Equip.gid);
		Quality = equipConf.quality;
		Icon = equipConf.icon;
		Name = App.Instance.TextMgr.GetMutiText(equipConf.nameId);
		Count = 1;
		Gid = Equip.gid;
		Id = Equip.id;
		if (count != 0)
		{
			Count = count;
		}
	}

	/// <summary>
	/// Gem.level indexes the level table directly and Quality is always 1; Count comes from the gem
	/// unless count is nonzero.
	/// </summary>
	public UIGameItem(PBViewGem gem, int count = 0)
	{
		Equip = null;
		Gem = gem;
		Item = null;
		PBGemConf gemConf = App.Instance.configMgr.GetGemConf(Gem.gid);
		Quality = 1;
		Icon = gemConf.levels[Gem.level].icon;
		Name = App.Instance.TextMgr.GetMutiText(gemConf.levels[Gem.level].nameId);
		Count = Gem.count;
		Gid = Gem.gid;
		Id = Gem.id;
		if (count != 0)
		{
			Count = count;
		}
	}

	public UIGameItem(PBViewItem item, int count = 0)
	{
		Equip = null;
		Gem = null;
		Item = item;
		PBItemConf itemConf = App.Instance.configMgr.GetItemConf(item.gid);
		Order = Item.order;
		Quality = itemConf.quality;
		Icon = itemConf.icon;
		Name = App.Instance.TextMgr.GetMutiText(itemConf.nameId);
		Count = item.count;
		Gid = Item.gid;
		Id = Item.id;
		if (count != 0)
		{
			Count = count;
		}
	}

	/// <summary>
	/// Built from config alone, with no view attached and Id 0; count is used as given, even 0.
	/// </summary>
	public UIGameItem(int gemId, int level, int count = 1)
	{
		Equip = null;
		Gem = null;
		Item = null;
		PBGemConf gemConf = App.Instance.configMgr.GetGemConf(gemId);
		Quality = 1;
		Icon = gemConf.levels[level].icon;
		Name = App.Instance.TextMgr.GetMutiText(gemConf.levels[level].nameId);
		Count = count;
		Gid = gemId;
		Order = 0;
		Id = 0L;
	}

	public int CompareTo(object obj)
	{
		int result = 0;
		// Compares by Order only, in ascending order: 2 against 5 gives -1, and equal orders give
		// 0. The cast throws for any object that is not a UIGameItem.
		UIGameItem uIGameItem = (UIGameItem)obj;
		if (Order > uIGameItem.Order)
		{
			result = 1;
		}
		else if (Order < uIGameItem.Order)
		{
			result = -1;
		}
		return result;
	}
}
