/*
 * Numeric ids of the data systems; they match the ids DataSysFact registers and the ids passed to
 * GetDataSys.
 */
namespace LittleEmpire2.GameLogic.DataSystem
{
	public class DataSysID
	{
		/// <summary>
		/// None is 0, and DataSysFact registers no system with it.
		/// </summary>
		public const int None = 0;

		public const int BattleGrid = 10;

		public const int Character = 11;

		public const int Formation = 12;

		/// <summary>
		/// DataSysFormantion fetches the local account by this id to build its save folder.
		/// </summary>
		public const int LocalAccount = 13;

		public const int User = 14;

		public const int Net = 15;

		public const int TaskList = 16;

		public const int BuildingCreate = 100;

		public const int Buildings = 101;

		public const int SoldierRecruitment = 102;

		public const int SoldierUpgrade = 103;

		public const int ScienceUpgrade = 104;

		public const int Friends = 105;

		public const int BattleList = 106;

		public const int Shop = 107;

		public const int Warrior = 200;

		public const int Item = 201;

		public const int Common = 202;

		public const int PlayBackData = 203;

		public const int Embattle = 204;

		public const int Alliance = 250;

		public const int Mail = 300;

		public const int Adventure = 301;

		public const int EventAdventure = 302;
	}
}
