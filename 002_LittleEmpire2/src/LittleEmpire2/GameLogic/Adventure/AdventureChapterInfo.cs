/*
 * Tags a chapter object with its adventure id. It reads that chapter's previous-instance id from
 * config on every access and logs a warning when no config is found.
 */
using UnityEngine;

using LittleEmpire2.GameLogic.Conf;

namespace LittleEmpire2.GameLogic.Adventure
{
	public class AdventureChapterInfo : MonoBehaviour
	{
		public int AdventureID;
		
		/// <summary>
		/// The config's PrevInstanceID; 0 when the config is missing.
		/// </summary>
		public int PrevInstanceID
		{
			get
			{
				InstanceConfig config = App.Instance.configMgr.InstanceConfigManager.GetInstanceConfig(AdventureID);
				
				if (config != null)
				{
					return config.PrevInstanceID;
				}
				
				Logger.LogWarning("Failed to get adventure config of adventure ID: " + AdventureID);
				return 0;
			}
		}
	}
}
