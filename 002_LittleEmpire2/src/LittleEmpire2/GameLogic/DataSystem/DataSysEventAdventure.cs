/*
 * Keeps the event-adventure entries the server last sent, one per type, each with its play count
 * and cap. UpdateData replaces the whole list and then raises Change, so listeners see the new
 * data. GetData and IsTypeAvailable search that list by type. The list is null until the first
 * UpdateData call, so those lookups need that call first.
 */
using System.Linq;

namespace LittleEmpire2.GameLogic.DataSystem
{
	public class DataSysEventAdventure : DataSys
	{
		public class Data
		{
			public int Type
			{
				get;
				private set;
			}

			public int PlayCount
			{
				get;
				private set;
			}

			public int MaxCount
			{
				get;
				private set;
			}

			public Data(int type, int playCount, int maxCount)
			{
				Type = type;
				PlayCount = playCount;
				MaxCount = maxCount;
			}
		}

		public delegate void ChangeDelegate(DataSysEventAdventure sender);

		private System.Collections.Generic.List<Data> dataList;

		private ChangeDelegate change;

		public event ChangeDelegate Change
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				change += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				change -= value;
			}
		}

		public DataSysEventAdventure(int id)
			: base(id)
		{
		}

		public void UpdateData(com.zenmera.highlordserver.proto.view.PBViewRaidInstance raidInstance)
		{
			// The old list is dropped, not merged, so an empty instances list leaves every type
			// unavailable.
			dataList = raidInstance.instances.Select((com.zenmera.highlordserver.proto.view.PBViewSingleRaidInstance instance) => new Data(instance.type, instance.playCount, instance.maxCount)).ToList();
			if (change != null)
			{
				change(this);
			}
		}

		public bool IsTypeAvailable(int type)
		{
			return GetData(type) != null;
		}

		public Data GetData(int type)
		{
			// Find returns the first entry with that type, or null when there is none.
			return dataList.Find((Data data) => data.Type == type);
		}
	}
}
