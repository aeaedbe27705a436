/*
 * Toggles music, sound effects and notifications, keeping the flags in the user data system and on
 * disk. Opening the frame reads the flags from a settings file, applies the audio state and asks
 * the wrapper to draw them. Each toggle message updates one flag, applies it where it affects
 * audio, and redraws. Closing plays a click and then writes the three flags back to the same file.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.Base.Sound;

namespace LittleEmpire2.GameLogic.UI
{
	internal class SettingFrame : GUIFrame
	{
		public SettingFrame(int depth) : base(depth)
		{
			Instance = this;
			CanESCClose = true;
		}
		
		public static SettingFrame Instance = null;
		

		
		#region GUIFrame		
		internal override void RegisterHandlers(GUIMsgMgr msgMgr)
		{
			base.RegisterHandlers(msgMgr);
			msgMgr.RegisterHandler(SysUtil.StringToHash("CloseSettingMsg"), new GUIMsgMgr.GUIMsgHandler(HandleCloseSettingMsg));
			
			msgMgr.RegisterHandler(SysUtil.StringToHash("MusicOpenMsg"), HandleMusicOpenMsg);
			msgMgr.RegisterHandler(SysUtil.StringToHash("MusicCloseMsg"), HandleMusicCloseMsg);
			msgMgr.RegisterHandler(SysUtil.StringToHash("SoundOpenMsg"), HandleSoundOpenMsg);
			msgMgr.RegisterHandler(SysUtil.StringToHash("SoundCloseMsg"), HandleSoundCloseMsg);
			msgMgr.RegisterHandler(SysUtil.StringToHash("SendOpenMsg"), HandleSendOpenMsg);
			msgMgr.RegisterHandler(SysUtil.StringToHash("SendCloseMsg"), HandleSendCloseMsg);
		}
		
		internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
		{
			base.UnRegisterHandlers(msgMgr);
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseSettingMsg"), new GUIMsgMgr.GUIMsgHandler(HandleCloseSettingMsg));
		}
		#endregion GUIFrame
		
		private void HandleCloseSettingMsg(GUIMsg msg)
		{
			App.Instance.GUIFrameMgr.DeActive(GUIFrameID.Setting, false);
			App.Instance.SoundMgr.Play(AudioResources.bubble, false, false, 1f);
			SaveSettingToDisk();
		}

		//保存设置到磁盘
		public void SaveSettingToDisk()
		{
			DataSysUser _DataSysUser = (DataSysUser) App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
			
			// The file sits under the local bundle path and holds three one-byte booleans.
			string path =BundleMgr.m_strLocalBundlePath + "record/Setting";
			System.IO.FileStream fileStream;
			if (System.IO.File.Exists(path))
			{
				// FileMode.Truncate throws when the file is missing, so it is used only when the
				// file exists; OpenOrCreate covers the first save.
				fileStream = new System.IO.FileStream(path, System.IO.FileMode.Truncate);
			}
			else
			{
				fileStream = new System.IO.FileStream(path, System.IO.FileMode.OpenOrCreate);
			}
			
			System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(fileStream);
			// Written in the order music, sound, notify. LoadLocalSetting reads them in this same
			// order, so both must change together.
			binaryWriter.Write(_DataSysUser.musicOn);
			binaryWriter.Write(_DataSysUser.soundOn);
			binaryWriter.Write(_DataSysUser.notifyOn);
			binaryWriter.Close();
			fileStream.Close();
		}
		
		public void LoadLocalSetting()
		{
			DataSysUser dataSys = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
			string text = BundleMgr.m_strLocalBundlePath + "record/Setting";
			// Without the file, the flags already in the user data system are kept and still
			// applied below.
			if (System.IO.File.Exists(text))
			{
				System.IO.FileStream fileStream = new System.IO.FileStream(text, System.IO.FileMode.Open);
				System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(fileStream);
				dataSys.musicOn = binaryReader.ReadBoolean();
				dataSys.soundOn = binaryReader.ReadBoolean();
				dataSys.notifyOn = binaryReader.ReadBoolean();
				binaryReader.Close();
				fileStream.Close();
			}
			// Both setters write SoundMgr.Enable, so with this order the music flag is the one
			// left in it. For example, soundOn true and musicOn false leaves SoundMgr.Enable false
			// while the NGUI volume stays 1.
			this.SetSound(dataSys.soundOn);
			this.SetMusic(dataSys.musicOn);
		}
		private void SetSound(bool isOn)
		{
			App.Instance.SoundMgr.Enable = isOn;
			if (isOn)
			{
				// The NGUI sound volume follows the flag as 1 or 0, alongside the SoundMgr switch
				// above.
				NGUITools.soundVolume=1f;
			}
			else
			{
				NGUITools.soundVolume=0f;
			}
		}

		private void SetMusic(bool isOn)
		{
			App.Instance.SoundMgr.Enable = isOn;
		}
		
		private void HandleMusicOpenMsg(GUIMsg msg)
		{
			DataSysUser dataSys = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
			dataSys.musicOn = true;
			this.SetMusic(true);
			CallWapperFunction("SetSettingInfo", null);
		}

		private void HandleMusicCloseMsg(GUIMsg msg)
		{
			DataSysUser dataSys = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
			dataSys.musicOn = false;
			this.SetMusic(false);
			CallWapperFunction("SetSettingInfo", null);
		}
		
		private void HandleSoundOpenMsg(GUIMsg msg)
		{
			DataSysUser dataSys = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
			dataSys.soundOn = true;
			this.SetSound(true);
			CallWapperFunction("SetSettingInfo", null);
		}
		
		private void HandleSoundCloseMsg(GUIMsg msg)
		{
			DataSysUser dataSys = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
			dataSys.soundOn = false;
			this.SetSound(false);
			CallWapperFunction("SetSettingInfo", null);
		}
		
		private void HandleSendOpenMsg(GUIMsg msg)
		{
			DataSysUser dataSys = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
			// The notify flag changes only data, touches no audio, and reaches disk when the frame
			// closes.
			dataSys.notifyOn = true;
			CallWapperFunction("SetSettingInfo", null);
		}
		
		private void HandleSendCloseMsg(GUIMsg msg)
		{
			DataSysUser dataSys = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
			dataSys.notifyOn = false;
			CallWapperFunction("SetSettingInfo", null);
		}
		
		
		public override void Active()
		{
			base.Active();
			// Reloads from disk on every opening, so the values shown are those saved at the last
			// close.
			LoadLocalSetting();
			CallWapperFunction("SetSettingInfo", null);
		}
		
		
	}
}
