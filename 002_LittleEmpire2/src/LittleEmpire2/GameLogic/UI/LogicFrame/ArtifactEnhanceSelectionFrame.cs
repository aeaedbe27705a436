/*
 * Lets the player pick enhance inputs from a list held by an EnhanceInputSelectionContainter
 * component on the frame's root object. Other code presets the selection and block list through
 * the public helpers and supplies OnSelectionConfirmed. On confirm, if any chosen artifact or
 * equip reaches the quality threshold, a dialog must be accepted first. Otherwise the callback
 * receives the selected ids and the frame closes.
 */
using System;
using System.Collections.Generic;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2;
using LittleEmpire2.Base.Util;
using UnityEngine;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.UI.LogicFrame;
namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
	public class ArtifactEnhanceSelectionFrame : GUIFrame
	{
		/// <summary>
		/// Receives the chosen ids. When it is null, the confirm button does nothing and the frame
		/// stays open.
		/// </summary>
		public Action<List<long>> OnSelectionConfirmed;

		public ArtifactEnhanceSelectionFrame(int frameId) : base(frameId)
		{
			this.isLogicFrame = true;
		}

		internal override void RegisterHandlers(GUIMsgMgr msgMgr)
		{
			base.RegisterHandlers(msgMgr);
			msgMgr.RegisterHandler(SysUtil.StringToHash("OnArtifactEnhanceSelectionCloseBtn"), new GUIMsgMgr.GUIMsgHandler(this.OnCloseBtn));
			msgMgr.RegisterHandler(SysUtil.StringToHash("OnArtifactEnhanceSelectConfirm"), new GUIMsgMgr.GUIMsgHandler(this.OnConfirmBtn));
		}

		internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
		{
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("OnArtifactEnhanceSelectionCloseBtn"), new GUIMsgMgr.GUIMsgHandler(this.OnCloseBtn));
			msgMgr.UnRegisterHandler(SysUtil.StringToHash("OnArtifactEnhanceSelectConfirm"), new GUIMsgMgr.GUIMsgHandler(this.OnConfirmBtn));
			base.UnRegisterHandlers(msgMgr);
		}

		public override void Active()
		{
			base.Active();
			this.CallWapperFunction("RefreshUI", null);
		}

		private void OnCloseBtn(GUIMsg msg)
		{
			App.Instance.GUIFrameMgr.DeActive(this.FrameID, false);
		}

		private void OnConfirmBtn(GUIMsg msg)
		{
			if (this.OnSelectionConfirmed != null)
			{
				// The selection lives on the root object's component, so RootObject must already
				// exist when confirm is pressed.
				EnhanceInputSelectionContainter component = this.RootObject.gameObject.GetComponent<EnhanceInputSelectionContainter>();
				DataSysUser dataSysUser = (DataSysUser)App.Instance.DataSysMgr.GetDataSys(DataSysID.User);
				DataSysItem dataSysItem = (DataSysItem)App.Instance.DataSysMgr.GetDataSys(DataSysID.Item);
				bool flag = false;
				using (List<long>.Enumerator enumerator = component.SelectedAttributeIDs.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						long num = enumerator.Current;
						// Each id is tried as an artifact first and as an equip only if no
						// artifact matches. The loop breaks at the first item that needs the
						// warning.
						PBViewHeroArtifact artifactByID = dataSysUser.GetArtifactByID(num);
						if (artifactByID != null)
						{
							// Artifacts warn at quality 3 or higher. Equips below use a strict
							// check, so an equip of quality 3 does not warn and one of quality 4
							// does.
							if (artifactByID.GetConfQuality() >= 3)
							{
								flag = true;
								break;
							}
						}
						else
						{
							PBViewEquip equip = dataSysItem.GetEquip(num);
							if (equip != null && equip.GetConfQuality() > 3)
							{
								flag = true;
								break;
							}
						}
					}
				}
				if (flag)
				{
					// The dialog is activated before its fields are set, and its cancel button is
					// hidden.
					App.Instance.GUIFrameMgr.Active(GUIFrameID.CommonDialog);
					CommonDialogFrame.instance.message = App.Instance.TextMgr.GetMutiText("text_328");
					CommonDialogFrame.instance.ShowCancelButton = false;
					// The handler is added with +=. The callback runs and this frame closes only
					// on a confirmed answer; an unconfirmed answer leaves this frame open.
					CommonDialogFrame.instance.OnDialogConfirm += delegate(bool confirmed)
					{
						if (confirmed)
						{
							// The component's live list is passed, not a snapshot, so it reflects
							// the selection at the moment the dialog is confirmed.
							this.OnSelectionConfirmed(component.SelectedAttributeIDs);
							App.Instance.GUIFrameMgr.DeActive(this.FrameID, false);
						}
					};
				}
				else
				{
					this.OnSelectionConfirmed(component.SelectedAttributeIDs);
					App.Instance.GUIFrameMgr.DeActive(this.FrameID, false);
				}
			}
		}

		public void SetSelectedIDs(List<long> ids)
		{
			// Replaces the list's contents in place instead of swapping the list, so anything
			// already holding SelectedAttributeIDs sees the new ids.
			EnhanceInputSelectionContainter component = this.RootObject.gameObject.GetComponent<EnhanceInputSelectionContainter>();
			component.SelectedAttributeIDs.Clear();
			component.SelectedAttributeIDs.AddRange(ids);
		}

		public void ClearBlockIDs()
		{
			EnhanceInputSelectionContainter component = this.RootObject.gameObject.GetComponent<EnhanceInputSelectionContainter>();
			// Empties the block list in place. Like AddBlockID, it needs RootObject to carry the
			// container component.
			component.BlockIDs.Clear();
		}

		public void AddBlockID(long id)
		{
			EnhanceInputSelectionContainter component = this.RootObject.gameObject.GetComponent<EnhanceInputSelectionContainter>();
			component.BlockIDs.Add(id);
		}
	}
}
