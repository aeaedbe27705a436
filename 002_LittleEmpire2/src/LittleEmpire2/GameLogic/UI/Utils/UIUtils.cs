/*
 * Shared UI helpers for icon-based item display. They map quality numbers to frame and background
 * sprite names, pick a cell of an artifact icon sheet, and build placeholder view messages for
 * heroes, equipment and artifacts. They also open the matching detail screen when an icon is
 * clicked and fill an icon widget from a reward. SetAtlas must set the four static atlases before
 * SetIconFrame can draw anything. Each lookup goes through App.Instance.configMgr by gid, and the
 * type-test helpers on the gid decide the item kind, so the order of those tests decides which
 * branch a gid takes.
 */
using System;
using com.zenmera.highlordserver.proto.view;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using UnityEngine;
namespace LittleEmpire2.GameLogic.UI.Utils
{
    public class UIUtils
    {
        /// <summary>
        /// Set once by SetAtlas and read by SetIconFrame to choose which atlas each sprite name is
        /// looked up in.
        /// </summary>
        public static UIAtlas CommonAtlas;
        public static UIAtlas HeroAtlas;
        public static UIAtlas EquipAtlas;
        public static UIAtlas ArtifactAtlas;

        /// <summary>
        /// Cyan tint of an empty, unlocked slot.
        /// </summary>
        public static readonly Color CavanShine = Color.cyan;

        /// <summary>
        /// HeroAtlas is the guard, so only the first call with a non-null heroAtlas takes effect.
        /// Later calls are ignored even if they pass different atlases.
        /// </summary>
        public static void SetAtlas(UIAtlas commonAtlas, UIAtlas heroAtlas, UIAtlas equipAtlas,UIAtlas artifactAtlas)
        {
            if (HeroAtlas == null)
            {
                UIUtils.CommonAtlas = commonAtlas;
                UIUtils.HeroAtlas = heroAtlas;
                UIUtils.EquipAtlas = equipAtlas;
                UIUtils.ArtifactAtlas = artifactAtlas;
            }
        }
        /// <summary>
        /// Treats the artifact sheet as a 5 by 5 grid of 25-unit cells, numbered 1 to 25 row by
        /// row. Index 13 becomes 12, giving column 2 and row 2, so the offsets are 50,50 and the
        /// right and top values are 2 cells, 50 each. Index 1 gives 0,0,100,100.
        /// </summary>
        public static void ChangeArtifactIconByIndex(ref UISprite spr, int artifactIndex)
        {
            //int 25 * 25
            artifactIndex -= 1;
            //0-25 u-v
            int offsetU = artifactIndex % 5;
            int offsetV = artifactIndex / 5;
            int right = 4 - offsetU;
            int top = 4 - offsetV;
            spr.ChangeUVRectOffset(offsetU*25, offsetV*25, right*25, top*25);
        }
        public static string GetUserIcon(int combinationGid)
        {
            // A hero gid returns its warrior config's icon; any other gid is treated as an avatar
            // id.
            if (GlobalTypeExtension.IsHero((GlobalType)combinationGid))
            {
                PBWarriorConf warrior = App.Instance.configMgr.GetHeroConf(combinationGid);
                return warrior.icon;
            }
            else
            {
                return App.Instance.configMgr.GetAvatarIconName(combinationGid);
            }
        }
        /// <summary>
        /// Qualities 1 to 3 each have their own frame, and anything from 4 up shares the purple
        /// one. Zero or a negative value gives an empty name.
        /// </summary>
        public static string GetSpriteNameByQuality(int qualityLevel)
        {
            if (1 == qualityLevel)
            {
                return "panel_white";
            }
            else if (2 == qualityLevel)
            {
                return "panel_green";
            }
            else if (3 == qualityLevel)
            {
                return "panel_blue";
            }
            else if (qualityLevel >= 4)
            {
                return "panel_purple";
            }
            return string.Empty;
        }
        /// <summary>
        /// Unlike GetSpriteNameByQuality, only qualities 1 to 5 have a background. A quality of 6
        /// or more, like 0, gives an empty name.
        /// </summary>
        public static string GetBackgroundNameByQuality(int quality)
        {
            string sprName = string.Empty;
            switch (quality)
            {
                case 1:
                    sprName = "icon_baidi";
                    break;
                case 2:
                    sprName = "icon_lvdi";
                    break;
                case 3:
                    sprName = "icon_landi";
                    break;
                case 4:
                case 5:
                    sprName = "icon_zidi";
                    break;
            }
            return sprName;
        }
        /// <summary>
        /// The level field holds whatever the caller passes; OnIconClickShowTips passes its amount
        /// here.
        /// </summary>
        public static PBViewHeroArtifact CreateArtifactByGid(int gid,int level)
        {
            PBViewHeroArtifact pbArtifact = new PBViewHeroArtifact()
            {
                gid = gid,
                level = level,
            };
            return pbArtifact;
        }

        //获取英雄碎片的配置PBSoulFragmentConf后，必须用PBSoulFragmentConf.recruitHeroId用GetHeroConf，GetHeroConf传进去的参数必须是HeroId
        public static PBViewHero CreatePBViewHeroBySoulGid(int soulGid)
        {
            PBSoulFragmentConf soul = App.Instance.configMgr.GetSoulConf(soulGid);
            return CreatePBViewHeroByHeroGid(soul.recruitHeroId);
        }
        //由GetHeroConf获取的内容就不需要传进去的值一定是英雄类型 英雄类型配置里读的数据结构是pbWarriorConf 配置里写的英雄Gid不同
        public static PBViewHero CreatePBViewHeroByHeroGid(int heroGid)
        {
            PBWarriorConf hero =  App.Instance.configMgr.GetHeroConf(heroGid);
            
            // Builds a level 0 hero with four fixed skill gids. The first skill is at level 0 and
            // the other three are at -1.
            PBViewHero pbHero = new PBViewHero ()
            {
                level = 0,
                gid = heroGid,
                skill1Gid = 40000005,
                skill2Gid = 40000006,
                skill3Gid = 40000007,
                skill4Gid = 40000008,
                skill1Level = 0,
                skill2Level = -1,
                skill3Level = -1,
                skill4Level = -1,

            };
            return pbHero;
        }
        /// <summary>
        /// Sets every gem slot at or above the equipment's gemSlot count to -1 and leaves the lower
        /// slots at their default. For example, gemSlot 2 sets slot2Gid and slot3Gid, while 4 or
        /// more sets none.
        /// </summary>
        private static PBViewEquip CreatePBViewEquipByGid(int equipGid)
        {
            PBEquipConf equip = App.Instance.configMgr.GetEquipConf(equipGid);
            PBViewEquip pbEquip = new PBViewEquip()
            {
                gid = equipGid,
                level = 0,
            };
            if (equip.gemSlot == 0)
            {
                pbEquip.slot0Gid = -1;
                pbEquip.slot1Gid = -1;
                pbEquip.slot2Gid = -1;
                pbEquip.slot3Gid = -1;
            }
            else if (equip.gemSlot == 1)
            {
                pbEquip.slot1Gid = -1;
                pbEquip.slot2Gid = -1;
                pbEquip.slot3Gid = -1;
            }
            else if (equip.gemSlot == 2)
            {
                pbEquip.slot2Gid = -1;
                pbEquip.slot3Gid = -1;
            }
            else if (equip.gemSlot == 3)
            {
                pbEquip.slot3Gid = -1;
            }
            return pbEquip;
        }
        private static void ShowEquipTipsDialog(int gid)
        {
            // An equipment fragment is swapped for the equipment it belongs to, so the tip shows
            // the full equipment.
            if (GlobalTypeExtension.IsEquipFragment((GlobalType)gid))
            {
                PBEquipFragmentConf equipFragment = App.Instance.configMgr.GetEquipFragmentConf(gid);
                gid = equipFragment.equipGid;
            }
            PBViewEquip equip = CreatePBViewEquipByGid(gid);
            // The frame takes its input from these static fields, which are filled here before it
            // is activated.
            EquipInformationFrame.FromWhere = EquipInformationFrame.EquipWear;
            EquipInformationFrame.viewEquip = equip;
            EquipInformationFrame frame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.EquipInformation) as EquipInformationFrame;
            App.Instance.GUIFrameMgr.Active(GUIFrameID.EquipInformation);	
        }

        /// <summary>
        /// Soul is tested before hero, so a gid that passes both takes the soul path and is first
        /// turned into its hero. A gid of no listed kind opens nothing, but every gid is logged.
        /// </summary>
        public static void OnIconClickShowTips(int gid, int amount = 0)
        {
            // A hero or soul opens the hero detail screen on that hero.
            if (DataSysUser.IsSoul(gid))
            {
                PBViewHero pbHero = CreatePBViewHeroBySoulGid(gid);
                HeroInformationFrame.EnterFrame(pbHero, 0);
            }
            else if (GlobalTypeExtension.IsHero((GlobalType)gid))
            {
                PBViewHero pbHero = CreatePBViewHeroByHeroGid(gid);
                HeroInformationFrame.EnterFrame(pbHero, 0);
            }
            else if (GlobalTypeExtension.IsArtifact((GlobalType)gid))
            {
                // amount is used as the artifact level.
                PBViewHeroArtifact artifact = CreateArtifactByGid(gid, amount);
                // The frame is activated first, then fetched and filled, with needRefresh set
                // last.
                App.Instance.GUIFrameMgr.Active(GUIFrameID.ArtifactInfo);
                ArtifactInfoFrame frame = App.Instance.GUIFrameMgr.GetFrame(GUIFrameID.ArtifactInfo) as ArtifactInfoFrame;
                frame.Artifact = artifact;
                frame.RichMode = false;
                frame.needRefresh = true;
            }
            else if (DataSysUser.IsEquip(gid) || GlobalTypeExtension.IsEquipFragment((GlobalType)gid))
            {
                ShowEquipTipsDialog(gid);
            }
            else if(GlobalTypeExtension.IsGem((GlobalType)gid) || GlobalTypeExtension.IsItem((GlobalType)gid) || GlobalTypeExtension.IsArtifactFragment((GlobalType)gid))
            {
                ItemInteractionUIFrame.ItemInteractionUIFrameInstance.ShowItemInteractionUIFrame(gid);
            }
            Logger.Log("\t\tItemGid = " + gid);
        }

		/// <summary>
		/// Returns at once while HeroAtlas is unset. Both marker objects are hidden first, and only
		/// the artifact and fragment branches show one again, so a reused cell does not keep the
		/// marker from its previous reward.
		/// </summary>
		public static void SetIconFrame(PBViewReward reward,UISprite spriteFrame,UISprite bgFrame, UISprite spriteIcon, 
                                        UILabel nameLabel,UILabel countLabel,UILabel desLabel = null,GameObject objArti = null,
                                        GameObject objFragment = null)
        {
            if (UIUtils.HeroAtlas == null)
            {
                return;
            }
            if (objArti != null)
            {
                objArti.SetActive(false);
            }
            if (objFragment != null)
            {
                objFragment.SetActive(false);
            }
            // Frame and background always come from the common atlas; only the icon's atlas
            // changes by kind.
            spriteFrame.atlas = CommonAtlas;
            bgFrame.atlas = CommonAtlas;	//icon
			string name = string.Empty;
			string detail = string.Empty;
			// Any exception, such as one from a missing config or an out-of-range level, is caught
			// and logged. Sprites set before the failure stay set, and the labels keep their
			// previous text because they are filled after the branches.
			try
            {
                if (DataSysUser.IsEquip(reward.type))
                {
                    PBEquipConf equip = App.Instance.configMgr.GetEquipConf(reward.type);
					spriteFrame.spriteName = GetSpriteNameByQuality(equip.quality);
					bgFrame.spriteName = GetBackgroundNameByQuality(equip.quality);
					spriteIcon.spriteName = equip.icon;
					spriteIcon.atlas = EquipAtlas;
					name = equip.name;
					detail = App.Instance.TextMgr.GetMutiText(equip.information);
                }
                else if (GlobalTypeExtension.IsEquipFragment((GlobalType)reward.type))
                {
                    PBEquipFragmentConf equipFragment = App.Instance.configMgr.GetEquipFragmentConf(reward.type);
                    PBEquipConf equip = App.Instance.configMgr.GetEquipConf(equipFragment.equipGid);
					spriteFrame.spriteName = GetSpriteNameByQuality(equip.quality);
					bgFrame.spriteName = GetBackgroundNameByQuality(equip.quality);
					spriteIcon.spriteName = equip.icon;
					spriteIcon.atlas = EquipAtlas;
					// Each pass through this branch adds a jigsaw sprite as a new child of the
					// icon, placed at (-25, 25) with depth 40 and width 40.
					UISprite spr = NGUITools.AddSprite(spriteIcon.gameObject, CommonAtlas, "icon_jigsaw");
					spr.gameObject.transform.localPosition = new Vector3(-25, 25);
					spr.depth = 40;
					spr.width = 40;

					name = App.Instance.TextMgr.GetMutiText(equipFragment.nameId);
					detail = App.Instance.TextMgr.GetMutiText(equipFragment.info);
                    if (objFragment != null)
                    {
                        objFragment.SetActive(true);
                    }
                }
                else if (DataSysUser.IsGem(reward.type))
                {
                    PBGemConf gem =  App.Instance.configMgr.GetGemConf(reward.type);

                    // reward.level indexes the gem's level list directly, so it must be in range
                    // or the catch below handles the failure.
                    PBGemLevelConf gemLevel = gem.levels[reward.level];

                    // Gems use fixed qualities instead of a configured one: 3 for the frame and 1
                    // for the background.
                    spriteFrame.spriteName = UIUtils.GetSpriteNameByQuality(3);
                    bgFrame.spriteName = UIUtils.GetBackgroundNameByQuality(1);
                    spriteIcon.spriteName = gemLevel.icon;
                    spriteIcon.atlas = EquipAtlas;

					name = App.Instance.TextMgr.GetMutiText(gemLevel.nameId);
					detail = App.Instance.TextMgr.GetMutiText(gemLevel.descId);
                }
			    else if(DataSysUser.IsItem(reward.type))
                {
				    PBItemConf itemConf = App.Instance.configMgr.GetItemConf(reward.type);
				    spriteFrame.spriteName = UIUtils.GetSpriteNameByQuality(itemConf.quality);
				    bgFrame.spriteName = UIUtils.GetBackgroundNameByQuality(itemConf.quality);
				    spriteIcon.spriteName = itemConf.icon;
                    spriteIcon.atlas = CommonAtlas;
				    name = App.Instance.TextMgr.GetMutiText(itemConf.nameId);
				    detail = App.Instance.TextMgr.GetMutiText(itemConf.descId);
                }
			    else if(DataSysUser.IsSoul(reward.type))
                {
				    PBSoulFragmentConf soulFragment = App.Instance.configMgr.GetSoulConf(reward.type);

				    PBWarriorConf warriorConf = App.Instance.configMgr.GetHeroConf(soulFragment.recruitHeroId);
				    spriteFrame.spriteName = UIUtils.GetSpriteNameByQuality(warriorConf.hero.quality);
				    bgFrame.spriteName = UIUtils.GetBackgroundNameByQuality(warriorConf.hero.quality);
				    spriteIcon.spriteName = warriorConf.icon;
					spriteIcon.atlas = HeroAtlas;
					name = App.Instance.TextMgr.GetMutiText(soulFragment.nameId);
					detail = App.Instance.TextMgr.GetMutiText(warriorConf.hero.descId);
                }
			    else if(GlobalTypeExtension.IsHero((GlobalType)reward.type))
                {
                    PBWarriorConf warriorConf = App.Instance.configMgr.GetHeroConf(reward.type);
				    spriteFrame.spriteName = UIUtils.GetSpriteNameByQuality(warriorConf.hero.quality);
				    bgFrame.spriteName = UIUtils.GetBackgroundNameByQuality(warriorConf.hero.quality);
				    spriteIcon.spriteName = warriorConf.icon;
					spriteIcon.atlas = HeroAtlas;
					name = App.Instance.TextMgr.GetMutiText(warriorConf.nameId);
					detail = App.Instance.TextMgr.GetMutiText(warriorConf.hero.descId);
                }    
			    else if(GlobalTypeExtension.IsSoldier((GlobalType)reward.type))
                {
				    PBWarriorConf warriorConf = App.Instance.configMgr.GetWarriorConf(reward.type);
				    // Soldiers also use a fixed quality, 2, and set no description.
				    spriteFrame.spriteName = UIUtils.GetSpriteNameByQuality(2);
				    bgFrame.spriteName = UIUtils.GetBackgroundNameByQuality(2);
				    spriteIcon.spriteName = warriorConf.icon;
					spriteIcon.atlas = HeroAtlas;
					name = App.Instance.TextMgr.GetMutiText(warriorConf.nameId);
                }
			    else if(DataSysUser.IsArtifact(reward.type))
                {
				    PBArtifactConf artifact = App.Instance.configMgr.GetArtifactConf(reward.type);
				    spriteFrame.spriteName = GetSpriteNameByQuality(artifact.quality);
				    bgFrame.spriteName = GetBackgroundNameByQuality(artifact.quality);
				    spriteIcon.spriteName = artifact.icon;
					spriteIcon.atlas = ArtifactAtlas;
					name = artifact.name;
					detail = App.Instance.TextMgr.GetMutiText(artifact.info);
                    if (objArti != null)
                    {
                        objArti.SetActive(true);
                    }
                }
			    else if(DataSysUser.IsArtifactFragment(reward.type))
                {
                    PBArtifactFragmentConf artifactFragmentConf = App.Instance.configMgr.GetArtifactFragmentConf(reward.type);
                    // Quality comes from the artifact the fragment combines into, but the icon is
                    // the fragment's own, cropped to cell 13 of its sheet by
                    // ChangeArtifactIconByIndex.
                    PBArtifactConf artifact = App.Instance.configMgr.GetArtifactConf(artifactFragmentConf.synthesisArtifactGid);
                    spriteFrame.spriteName = GetSpriteNameByQuality(artifact.quality);
                    bgFrame.spriteName = GetBackgroundNameByQuality(artifact.quality);
                    Debug.LogError(artifact.quality);
				    spriteIcon.spriteName = artifactFragmentConf.icon;
					spriteIcon.atlas = ArtifactAtlas;
					name = artifactFragmentConf.name;

                    //修改ICon
                    ChangeArtifactIconByIndex(ref spriteIcon, 13);
					detail = App.Instance.TextMgr.GetMutiText(artifactFragmentConf.desc);
                    if (objFragment != null)
                    {
                        objFragment.SetActive(true);
                    }
                }
                else if (reward.type == 98000002 || reward.type == 98000003)
                {
					// These gids have no config lookup. They set only a fixed icon and name text
					// and leave the frame and background sprites as they were.
					spriteIcon.spriteName = "icon_mojo";
					spriteIcon.atlas = CommonAtlas;
					name = App.Instance.TextMgr.GetMutiText("text_685");
                }
                else if (reward.type == 98000001)
                {
					spriteIcon.spriteName = "icon_gold";
					spriteIcon.atlas = CommonAtlas;
					name = App.Instance.TextMgr.GetMutiText("text_475");
                }
                else
                {
                    Logger.Log("Unsupported Item Gid: " + reward.type);
                }
				//设置名字
				if (nameLabel != null)
				{
					nameLabel.text = name;
				}
				//设置详情
				if (desLabel != null)
				{
					desLabel.text = detail;
				}
				//设置数量
				if (countLabel != null)
				{
					// A count of 1 or less shows no number, so a single reward displays only its
					// icon.
					if (reward.count > 1)
					{
						countLabel.text = reward.count.ToString();
					}
					else
					{
						countLabel.text = string.Empty;
					}
				}
            }
            catch(Exception)
            {
                Logger.Log("UIUtils.SetIconFrame() Has Some Data Error, and ItemGid = " + reward.type);
            }
        }
    }
}
