/*
 * Rotates and zooms a BattleObserveCamAI from touch input while a battle is observed. A one-finger
 * drag rotates by the finger's angle around the screen centre. A two-finger drag rotates by the
 * angle of the line between the fingers and scales the view by their distance. Both share
 * m_fCurrentAngle and m_fLastAngle; when both are zero a gesture is starting, so that event only
 * records an angle. Press, click and both kinds of drag exit reset the angles and call
 * PrepareLookScale.
 */
using System;
using LittleEmpire2.Base.InputManager;
using LittleEmpire2.GameLogic.Camera;
using UnityEngine;

namespace LittleEmpire2.GameLogic.Operation
{
	internal class BattleObserveOperationMgr : OperationMgr
	{
		private float m_fLastAngle;
		
		private float m_fCurrentAngle;
		
		public BattleObserveOperationMgr()
		{
            m_inputListener = new InputActionListener();
            m_inputListener.isValid = true;
            m_inputListener.inputActionCallBack = CaptureInputAction;
            m_inputListener.priority = 2;

            App.Instance.InputMgr.RegisterListener(m_inputListener);
		}
		
		public override void Release()
		{
			App.Instance.InputMgr.UnRegisterListener(m_inputListener);
		}
		
		protected override void CaptureInputAction(InputAction action)
		{
			// Uses as, so camAI is null under another camera AI and the calls below would throw.
			var camAI = App.Instance.LogicSceneMgr.GameCamera.CurCameraAI as BattleObserveCamAI;
			
			switch (action.ActionID)
			{
				case (int)InputActionID.ActionInputOnePointDrag:
				{
                    camAI.PrepareLookScale();
                    IA_OnePointDrag tap = (IA_OnePointDrag)action;
                    // Angle in radians of the finger around the screen centre: right of centre
                    // gives 0 and straight above gives π/2. A first reading of exactly 0 leaves
                    // both angles at zero, so the next event also counts as a start.
                    float cur = (float)Mathf.Atan2((tap.position.y - Screen.height * 0.5f), (tap.position.x - Screen.width * 0.5f));
					if (m_fCurrentAngle == 0f && m_fLastAngle == 0f)
					{
						m_fCurrentAngle = cur;
					}
					else
					{
						RotateCamera(camAI, cur);
					}
				}
					break;
				case (int)InputActionID.ActionInputOnePointDragExit:
					m_fCurrentAngle = m_fLastAngle = 0f;
					camAI.PrepareLookScale();
					break;
				case (int)InputActionID.ActionInputOnePointPress:
					m_fCurrentAngle = m_fLastAngle = 0f;
					camAI.PrepareLookScale();
					break;
				case (int)InputActionID.ActionInputOnePointClick:
					m_fCurrentAngle = m_fLastAngle = 0f;
					camAI.PrepareLookScale();
					break;
				case (int)InputActionID.ActionInputTwoPointDragExit:
					m_fCurrentAngle = m_fLastAngle = 0f;
					camAI.PrepareLookScale();
					break;
				case (int)InputActionID.ActionInputTwoPointClick:
					break;
				case (int)InputActionID.ActionInputTwoPointDrag:
				{
					var p  = action as IA_TwoPointDrag;
					var dist = Vector2.Distance(p.position0, p.position1);
					// Finger distance in pixels drives the zoom on every two-finger drag event.
					camAI.CamLookScale(dist);
					
					if (m_fCurrentAngle == 0f && m_fLastAngle == 0f)
					{
						var offset = p.position1 - p.position0;
						m_fCurrentAngle = Mathf.Atan2(offset.y, offset.x);
					}
					else
					{
						var offset = p.position1 - p.position0;
						var radian = (float)Mathf.Atan2(offset.y, offset.x);
						RotateCamera(camAI, radian);
					}
				}
					break;
			}
		}
		
		/// <summary>
		/// Shifts the angle history before checking for a running tween, so rotations during a
		/// tween are dropped and do not pile up.
		/// </summary>
		private void RotateCamera(BattleObserveCamAI camAI, float radian)
		{
			m_fLastAngle = m_fCurrentAngle;
			m_fCurrentAngle = radian;
			
			if (camAI.Cam.UnityCamera.gameObject.GetComponent<iTween>() != null)
			{
				return;
			}
			
			// Converts the radian difference to degrees and wraps it into ±180, then folds it into
			// ±90. Example: 3.1 to -3.1 rad is about -355.2°, which becomes 4.8°; a 120° step
			// becomes -60°.
			float f = (m_fCurrentAngle - m_fLastAngle) * 57.29578f;
			if (f > 180f)
			{
				f -= 360f;
			}
			else if (f < -180f)
			{
				f += 360f;
			}
			if (f > 90f)
			{
				f -= 180f;
			}
			else if (f < -90f)
			{
				f += 180f;
			}
			camAI.RotateCam(f); ;
		}
	}
}
