/*
 * Converts between a Playback and its PlaybackData form. Both directions carry the version, config
 * version, random seed and mode, and rebuild or flatten the left army, right army and manipulation
 * data through PlaybackElem. A null input returns null.
 */
using VALRORIO.Data;
using VALRORIO.Utils;

namespace VALRORIO.Highlord
{
	/// <summary>
	/// 内部类，Playback的转换器.
	/// </summary>
	public static class PlaybackUtils
	{
		public static Playback Decode(PlaybackData data)
		{
			if (data == null)
				return null;
			
			Playback playback = new Playback();
			// The stored int mode is cast back to BattleMode, and each integer list is regrouped
			// by PlaybackElem.ToIntsInts.
			playback.Decode(data.versionId,
			          data.configVersionId,
			          data.randomSeed,
			          (BattleMode)data.mode,
			          PlaybackElem.ToIntsInts(data.leftArmyData.ToArray()),
			          PlaybackElem.ToIntsInts(data.rightArmyData.ToArray()),
			          PlaybackElem.ToIntsInts(data.manipulationsData.ToArray()));
			return playback;
		}
		
		public static PlaybackData Encode(Playback playback)
		{
			if (playback == null)
				return null;
			
			PlaybackData data = new PlaybackData();
			data.versionId = playback.mVersion;
			data.configVersionId = playback.mConfigVersion;
			data.mode = (int) playback.mMode;
			data.randomSeed = playback.mSeed;
			// Each list is cleared before it is filled, so only this playback's data ends up in
			// the new object.
			data.leftArmyData.Clear();
			data.leftArmyData.AddRange(PlaybackElem.ToInts(playback.GetLeftArmyData()));
			data.rightArmyData.Clear();
			data.rightArmyData.AddRange(PlaybackElem.ToInts(playback.GetRightArmyData()));
			data.manipulationsData.Clear();
			data.manipulationsData.AddRange(PlaybackElem.ToInts(playback.GetManipulationsData()));
			return data;
		}
	}
}
