using com.zenmera.highlordserver.proto.view;

namespace LittleEmpire2.GameLogic.DataSystem.Extension
{
    /// <summary>
    /// Sort keys of an owned item for the bag list, which puts the larger key first.
    /// </summary>
    public static class PBViewItemExtension
    {
        /// <summary>
        /// 1 for an item its config marks as usable, else 0, so usable items come first.
        /// </summary>
        public static int GetCanUseIndex(this PBViewItem item)
        {
            return App.Instance.configMgr.GetItemConf(item.gid).canUse ? 1 : 0;
        }

        /// <summary>
        /// The display order the server gives the item.
        /// </summary>
        public static int GetShowIndex(this PBViewItem item)
        {
            return item.order;
        }
    }
}
