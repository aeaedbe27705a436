namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Progress screen of the bundle check and download. It has no buttons: BundleDownLoadState
    /// drives its wrapper directly.
    /// </summary>
    class BundleDownloadFrame : GUIFrame
    {
        public BundleDownloadFrame(int frameID) : base(frameID)
        {
        }
    }
}
