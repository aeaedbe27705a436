/*
 * Creates every data system with its numeric id, registers it with the manager, and removes the
 * systems again by id. Build registers them in a fixed order and passes some of them to Active.
 * Clear unregisters them by the same ids.
 */
namespace LittleEmpire2.GameLogic.DataSystem
{
	public class DataSysFact
	{
		public static bool IsReady;

		public static void Build(DataSysMgr mgr)
		{
			// Each id matches a DataSysID constant, so a GetDataSys(DataSysID.LocalAccount) call
			// finds the system registered here with 13.
			mgr.Register(new DataSysTaskList(16));
			mgr.Register(new DataSysBattleGrid(10));
			mgr.Register(new DataSysCharacter(11));
			mgr.Register(new DataSysFormantion(12));
			mgr.Register(new DataSysBuildings(101));
			// Each Active call comes right after the Register of the same id; only ids 101, 14,
			// 106, 15, 102, 107 and 201 are activated.
			mgr.Active(101);
			mgr.Register(new DataSysLocalAccount(13));
			mgr.Register(new DataSysWarrior(200));
			mgr.Register(new DataSysUser(14));
			mgr.Active(14);
			mgr.Register(new DataSysFriends(105));
			mgr.Register(new DataSysBattleList(106));
			mgr.Active(106);
			mgr.Register(new DataSysNet(15));
			mgr.Active(15);
			mgr.Register(new DataSysSoldierRecruitment(102));
			mgr.Active(102);
			mgr.Register(new DataSysSoldierUpgrade(103));
			mgr.Register(new DataSysScienceUpgrade(104));
			mgr.Register(new DataSysBuildingCreate(100));
			mgr.Register(new DataSysShop(107));
			mgr.Active(107);
			mgr.Register(new DataSysItem(201));
			mgr.Active(201);
			mgr.Register(new DataSysCommon(202));
			mgr.Register(new DataSysMail(300));
			mgr.Register(new DataSysPlayBackData(203));
			mgr.Register(new DataSysAlliance(250));
			mgr.Register(new DataSysAdventure(301));
			mgr.Register(new DataSysEventAdventure(302));
			mgr.Register(new DataSysEmbattle(204));
		}

		/// <summary>
		/// Unregisters every id that Build registers except 13, so the local-account system stays
		/// registered after Clear.
		/// </summary>
		public static void Clear(DataSysMgr mgr)
		{
			mgr.UnRegister(16);
			mgr.UnRegister(10);
			mgr.UnRegister(11);
			mgr.UnRegister(12);
			mgr.UnRegister(101);
			mgr.UnRegister(200);
			mgr.UnRegister(14);
			mgr.UnRegister(105);
			mgr.UnRegister(106);
			mgr.UnRegister(15);
			mgr.UnRegister(102);
			mgr.UnRegister(103);
			mgr.UnRegister(104);
			mgr.UnRegister(100);
			mgr.UnRegister(107);
			mgr.UnRegister(201);
			mgr.UnRegister(202);
			mgr.UnRegister(300);
			mgr.UnRegister(203);
			mgr.UnRegister(250);
			mgr.UnRegister(301);
			mgr.UnRegister(302);
			mgr.UnRegister(204);
		}
	}
}
