using System.Collections.Generic;
using com.zenmera.highlordserver.proto.view;

namespace LittleEmpire2.GameLogic.DataSystem
{
	/// <summary>
	/// The friend lists below are all keyed by user id, so a user appears at most once per list.
	/// </summary>
	public class FriendInfo
	{
		public PBViewUserSimple User;
	}

	public class AroundPlayerInfo
	{
		public PBViewUserSimple User;
	}

	public class InviteUserInfo
	{
		public PBViewUserSimple User;
	}

	public class BlackListInfo
	{
		public PBViewUserSimple User;
	}

	public class DataSysFriends : DataSys
	{
		/// <summary>
		/// Set to zero here and not kept in step with Friends by this class.
		/// </summary>
		public int FriendCount;

		public Dictionary<long, FriendInfo> Friends = new Dictionary<long, FriendInfo>();

		public Dictionary<long, AroundPlayerInfo> AroundPlayers = new Dictionary<long, AroundPlayerInfo>();

		public Dictionary<long, InviteUserInfo> InviteUsers = new Dictionary<long, InviteUserInfo>();

		public Dictionary<long, BlackListInfo> BlackList = new Dictionary<long, BlackListInfo>();

		/// <summary>
		/// Kind of the user being visited (0, 1 or 2); the visit screen reads it to pick its buttons.
		/// </summary>
		public int UserinfoTyep;

		/// <summary>
		/// Read by the visit screen: while it is not 0, the visited buildings are shown as not
		/// helpable.
		/// </summary>
		public int helpTimesRemain;

		public DataSysFriends(int id)
			: base(id)
		{
			FriendCount = 0;
		}
	}
}
