/*
 * Item kinds, equipment slots and resource kinds, each with an explicit number so a stored or sent
 * value maps back to the same member.
 */
using UnityEngine;
using ProtoBuf;
using LittleEmpire2.GameLogic.Storage;
using LittleEmpire2.Base;

namespace LittleEmpire2.GameLogic.DataSystem
{
    public enum ItemType
    {
        physicalPower = 1,
        stamina = 2,
        gold = 3,
        mojo = 4,
        key = 5,
        treasureBox = 6,
        instanceRefresh = 7,
        warAvoid = 8,
        skillFragment = 9,
        honorStone = 10,
        sweepingTicket = 11,
        magicCrystal = 12,
        /// <summary>
        /// 13 is skipped, so casting 13 to ItemType gives a value with no name.
        /// </summary>
        expItem = 14
    }

	public enum EquipType
	{
        Weapon = 1,
        Armor = 2,
        Helmet = 3,
        Decoration = 4,
	}

    public enum ResourceType {
        /// <summary>
        /// Resource codes run from 98000001 to 98000010 in steps of one.
        /// </summary>
        gold = 98000001,
        mojo = 98000002,
        bindingMojo = 98000003,
        stamina = 98000004,
        xp = 98000005,
        hero_xp = 98000006,
        population = 98000007,
        heroMedal = 98000008,
        allianceContribution = 98000009,
        power = 98000010
    }
}
