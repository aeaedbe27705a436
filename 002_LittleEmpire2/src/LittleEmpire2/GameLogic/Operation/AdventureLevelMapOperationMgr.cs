/*
 * Selects level-map objects from touch or mouse input and moves the LevelSelector to the tapped
 * level. The constructor registers an input listener at priority 2, and Release removes it. On
 * phones a press picks the object; in the editor a click does. Each handled input overwrites
 * m_selectedObj with SelectObj's result before ExecuteSelection reads it.
 */
using System;
using LittleEmpire2.Base.InputManager;
using LittleEmpire2.GameLogic.Adventure;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;

namespace LittleEmpire2.GameLogic.Operation
{
	public class AdventureLevelMapOperationMgr : OperationMgr
	{
		/// <summary>
		/// Result of the latest selection; this may be null when nothing was hit.
		/// </summary>
		private LogicObj m_selectedObj;
		
		public AdventureLevelMapOperationMgr()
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
            Logger.Log("Capture Input Action.");
            switch (action.ActionID)
            {
                case (int)InputActionID.ActionInputOnePointPress:
                    // Android and iPhone react only to press, and the Windows and macOS editors
                    // only to click; other platforms react to neither.
                    if (RuntimePlatform.Android == Application.platform || RuntimePlatform.IPhonePlayer == Application.platform)
                    {
                        IA_OnePointPress tap = action as IA_OnePointPress;
                        m_selectedObj = App.Instance.LogicSceneMgr.SelectObj(tap.startPosition, 500);
                        ExecuteSelection();
                    }
                    break;
                case (int)InputActionID.ActionInputOnePointClick:
                    if (RuntimePlatform.OSXEditor == Application.platform || RuntimePlatform.WindowsEditor == Application.platform)
                    {
                        IA_OnePointClick tap = action as IA_OnePointClick;
                        m_selectedObj = App.Instance.LogicSceneMgr.SelectObj(tap.position, 500);
                        ExecuteSelection();
                    }
                    break;                
            }
        }

        /// <summary>
        /// Moves the scene's LevelSelector to the LevelNode on the selected object's display
        /// object.
        /// </summary>
        private void ExecuteSelection()
        {
            // Nothing happens when no object was selected or it has no display object.
            if (null != m_selectedObj && null != m_selectedObj.DisplayObject)
            {
                string selectedObjName = m_selectedObj.DisplayObject.name;
                Logger.Log("Tap action detected: " + selectedObjName);

                // Found by name on every selection; a missing LevelSelector object makes the next
                // line throw.
                GameObject selector = GameObject.Find("LevelSelector");
                LevelSelector levelSelector = selector.GetComponent<LevelSelector>();
                levelSelector.MoveTo(m_selectedObj.DisplayObject.GetComponent<LevelNode>());
            }
        }
	}
}
