/*
 * Callback types for message boxes and dialogs; the dialog callback is given a bool ok.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    public delegate void MessageBoxEventHandler();
    public delegate void DialogEventHandler(bool ok);
    public delegate void DialogFeature1EventHandler();
    public delegate void DialogFeature2EventHandler();
}
