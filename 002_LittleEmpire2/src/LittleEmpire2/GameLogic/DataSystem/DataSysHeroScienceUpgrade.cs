/*
 * Tracks one running hero-science upgrade and counts it down each frame. When the time runs out it
 * asks the server to harvest the upgrade's building. The constructor fills UpgradeInfos with fixed
 * entries. This class only ever clears CurrentUpgrade and never sets IsUpgrading.
 */
using System.Collections.Generic;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.DataSystem
{
	public class HeroScienceUpgradeInfo
	{
		public int Id;

		public int Level;

		public string Description = string.Empty;

		public long TotalTime;

		public long RemainingTime;

		public long BuildingId;
	}

	public class DataSysHeroScienceUpgrade : DataSys
	{
		public HeroScienceUpgradeInfo CurrentUpgrade;

		public bool IsUpgrading;

		public List<HeroScienceUpgradeInfo> UpgradeInfos = new List<HeroScienceUpgradeInfo>();

		public DataSysHeroScienceUpgrade(int id)
			: base(id)
		{
			InitHeroScienceUpgradeInfo();
		}

		/// <summary>
		/// Adds five entries, each with Id 1, Level 1, zero times and building id 0; only the
		/// Description differs.
		/// </summary>
		private void InitHeroScienceUpgradeInfo()
		{
			HeroScienceUpgradeInfo heroScienceUpgradeInfo = new HeroScienceUpgradeInfo();
			heroScienceUpgradeInfo.Id = 1;
			heroScienceUpgradeInfo.Level = 1;
			heroScienceUpgradeInfo.Description = "asdfasl;fkas;lf;lsadfkl;";
			UpgradeInfos.Add(heroScienceUpgradeInfo);
			heroScienceUpgradeInfo = new HeroScienceUpgradeInfo();
			heroScienceUpgradeInfo.Id = 1;
			heroScienceUpgradeInfo.Level = 1;
			heroScienceUpgradeInfo.Description = "asfaeftrhfghf ";
			UpgradeInfos.Add(heroScienceUpgradeInfo);
			heroScienceUpgradeInfo = new HeroScienceUpgradeInfo();
			heroScienceUpgradeInfo.Id = 1;
			heroScienceUpgradeInfo.Level = 1;
			heroScienceUpgradeInfo.Description = "sdfsdfogohpphjhj";
			UpgradeInfos.Add(heroScienceUpgradeInfo);
			heroScienceUpgradeInfo = new HeroScienceUpgradeInfo();
			heroScienceUpgradeInfo.Id = 1;
			heroScienceUpgradeInfo.Level = 1;
			heroScienceUpgradeInfo.Description = "itikfkfjfdjdjfjdfg";
			UpgradeInfos.Add(heroScienceUpgradeInfo);
			heroScienceUpgradeInfo = new HeroScienceUpgradeInfo();
			heroScienceUpgradeInfo.Id = 1;
			heroScienceUpgradeInfo.Level = 1;
			heroScienceUpgradeInfo.Description = "osiufiuodfgdofig";
			UpgradeInfos.Add(heroScienceUpgradeInfo);
		}

		public override void Update()
		{
			base.Update();
			// Update does nothing while IsUpgrading is false, and it never changes that flag
			// itself, so the flag stays true after the upgrade is cleared.
			if (!IsUpgrading)
			{
				return;
			}
			// A RemainingTime of exactly 0 is skipped, so an upgrade that starts at zero never
			// sends its request. Example: 50 left and an elapsed time of 80 gives -30, which
			// triggers the request.
			if (CurrentUpgrade != null && CurrentUpgrade.RemainingTime != 0)
			{
				CurrentUpgrade.RemainingTime -= App.Instance.Clock.ElapsedTime;
				// The request fires once, on the frame the time first reaches zero or below, after
				// which the upgrade is cleared.
				if (CurrentUpgrade.RemainingTime <= 0)
				{
					Http_Building_Sender.BuildingHarvestRequest(CurrentUpgrade.BuildingId);
					CurrentUpgrade.RemainingTime = 0L;
					CurrentUpgrade = null;
				}
			}
		}
	}
}
