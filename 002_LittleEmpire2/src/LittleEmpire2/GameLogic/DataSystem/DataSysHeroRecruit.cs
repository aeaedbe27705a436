/*
 * Holds the tavern hero-recruit state in static fields, so all instances and callers share one
 * copy. UpdateDataFromServer stores the server values, stamps the sync times with the local clock
 * and sends the UpdateTimeDataFromServer event. UpdateHeroRecruitCDTimesDependOnServerSyncTime
 * then counts the reward cooldowns down by the local time passed since those stamps.
 */
using System;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.GameEvent;

namespace LittleEmpire2.GameLogic.DataSystem
{
	public class DataSysHeroRecruit : DataSys
	{
		public static int NextCustomRewardTime;

		public static int NextEliteRewardTime;

		public static int CustomCount;

		public static int LotteryEliteCount;

		public static int DailyCustomCount;

		public static int DailyEliteCount;

		public static DateTime CustomSyncTime;

		public static DateTime EliteSyncTime;

		public static DateTime SyncTime;

		public static PBViewUserTavern Tavern;

		public static int SyncState = 1;

		public DataSysHeroRecruit(int id)
			: base(id)
		{
		}

		public static void UpdateDataFromServer(PBViewUserTavern tavern)
		{
			// A null tavern leaves every field and sync time unchanged and sends no event.
			if (tavern == null)
			{
				return;
			}
			Tavern = tavern;
			SyncState = 1;
			NextCustomRewardTime = tavern.nextGetRewardCustomTime;
			NextEliteRewardTime = tavern.nextGetRewardElitTime;
			CustomCount = tavern.dailyCustomCount;
			LotteryEliteCount = tavern.lotteryElitCount;
			DailyCustomCount = tavern.dailyCustomCount;
			DailyEliteCount = tavern.dailyElitCount;
			CustomSyncTime = DateTime.Now;
			EliteSyncTime = DateTime.Now;
			SyncTime = DateTime.Now;
			App.Instance.EventMgr.SendEvent(new NorGameEvent("UpdateTimeDataFromServer"));
		}

		public static int GetPassedSeconds(DateTime since)
		{
			TimeSpan timeSpan = DateTime.Now - since;
			int result = (int)timeSpan.TotalSeconds;
			return result;
		}

		/// <summary>
		/// Only whole seconds are taken, and each sync time moves forward by just those seconds, so
		/// fractions carry over. Example: with 100 seconds left and 30.7 seconds passed, the
		/// cooldown becomes 70 and 0.7 seconds stay for the next call. Values below zero are held
		/// at 0.
		/// </summary>
		public static void UpdateHeroRecruitCDTimesDependOnServerSyncTime()
		{
			int passedSeconds = GetPassedSeconds(CustomSyncTime);
			int passedSeconds2 = GetPassedSeconds(EliteSyncTime);
			NextCustomRewardTime -= passedSeconds;
			CustomSyncTime = CustomSyncTime.AddSeconds(passedSeconds);
			if (NextCustomRewardTime < 0)
			{
				NextCustomRewardTime = 0;
			}
			NextEliteRewardTime -= passedSeconds2;
			EliteSyncTime = EliteSyncTime.AddSeconds(passedSeconds2);
			if (NextEliteRewardTime < 0)
			{
				NextEliteRewardTime = 0;
			}
		}
	}
}
