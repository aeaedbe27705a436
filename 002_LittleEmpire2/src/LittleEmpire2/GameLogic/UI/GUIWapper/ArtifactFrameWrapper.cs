/*
 * Declares an empty MonoBehaviour in the GUIWapper namespace. It has no fields or methods, so
 * adding it to a GameObject gives no behaviour.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.GameLogic.UI;
using com.zenmera.highlordserver.proto.view;
using LittleEmpire2.GameLogic.ClientConf;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.UI.LogicFrame;

namespace LittleEmpire2.GameLogic.UI.GUIWapper
{
    public class ArtifactFrameWrapper : MonoBehaviour
    {
    }
}
