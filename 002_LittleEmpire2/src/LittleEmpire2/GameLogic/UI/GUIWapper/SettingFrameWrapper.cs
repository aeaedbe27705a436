/*
 * Shows the user's music, sound-effect and push-notification settings as pairs of tick sprites,
 * and fills in the account email, reading every value from the User data system.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;

namespace LittleEmpire2.GameLogic.UI.GUIWapper
{
    public class SettingFrameWrapper : MonoBehaviour
    {
		public UILabel Mail;	
		public UISprite MusicOpen;
		public UISprite MusicClose;
		public UISprite SoundOpen;
		public UISprite SoundClose;
		public UISprite SendOpen;
		public UISprite SendClose;
		void Start()
		{
		}
		/// <summary>
		/// Each setting drives a pair of sprites: the side that matches the current value gets
		/// "icon_ok" and the other gets an empty sprite name, so only one tick in each pair shows.
		/// </summary>
		void SetSettingInfo()
		{
            DataSysUser settingdata = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
			bool isMusicOn = settingdata.musicOn;
			bool isEffectOn = settingdata.soundOn;
			bool recvPush = settingdata.notifyOn;
			if(isMusicOn)
			{
				MusicOpen.spriteName = "icon_ok";
				MusicClose.spriteName = "";
			}
			else
			{
				MusicOpen.spriteName = "";
				MusicClose.spriteName = "icon_ok";
			}
			if(isEffectOn)
			{
				SoundOpen.spriteName = "icon_ok";
				SoundClose.spriteName = "";
			}
			else
			{
				SoundOpen.spriteName = "";
				SoundClose.spriteName = "icon_ok";
			}
			if(recvPush)
			{
				SendOpen.spriteName = "icon_ok";
				SendClose.spriteName = "";
			}
			else
			{
				SendOpen.spriteName = "";
				SendClose.spriteName = "icon_ok";
			}
			// The email comes from the nested user info on the same data object.
			Mail.text = settingdata.user.userInfo.email;
		}
        void Update()
		{

        }
    }
}
