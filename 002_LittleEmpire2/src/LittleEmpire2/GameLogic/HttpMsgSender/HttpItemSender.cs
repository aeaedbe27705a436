using com.zenmera.highlordserver.proto.rpc;
using LittleEmpire2.Base.NetWork;

namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    /// <summary>
    /// Requests on items, equips and gems: use, buy, bag sorting, equip enhance and fragment
    /// synthesis, gem inlay and synthesis. The replies are handled by HttpItemHandle.
    /// </summary>
    public static class HttpItemSender
    {
        /// <summary>
        /// Gid of the goods last asked for by SendBuyItemRequset, so the buy reply can refresh the
        /// stock shown by the dialog that started the purchase.
        /// </summary>
        public static int ExpRead;

        /// <summary>
        /// Uses count items of the stack with this id. targetId names what the item acts on, such
        /// as the hero fed with exp or the level whose challenges are reset; 0 for none.
        /// </summary>
        public static void SendPBItemUseMessage(long itemId, int count, long targetId = 0)
        {
            PBItemUseMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBItemUseMessage>();
            msg.request.id = itemId;
            msg.request.count = count;
            msg.request.targetId = targetId;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ITEM_USE;
            baseMessage.itemUse = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendPBItemUseMessage id: " + itemId + ", count: " + count + ", target: " + targetId);
        }

        /// <summary>
        /// Buys count of the goods with this gid at the given goods level (the store config is
        /// keyed by both).
        /// </summary>
        public static void SendBuyItemRequset(int gid, int goodsLevel, int count)
        {
            ExpRead = gid;

            PBItemBuyMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBItemBuyMessage>();
            msg.request.gid = gid;
            msg.request.level = goodsLevel;
            msg.request.count = count;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ITEM_BUY;
            baseMessage.itemBuy = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendBuyItemRequset gid: " + gid + ", level: " + goodsLevel + ", count: " + count);
        }

        /// <summary>
        /// Sorts the bag page of the given category.
        /// </summary>
        public static void SendBagResortRequset(int category)
        {
            PBResortBagMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBResortBagMessage>();
            msg.request.category = (PBResortBagMessage.Category)category;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.RESORT_BAG;
            baseMessage.resortBag = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendBagResortRequset category: " + category);
        }

        /// <summary>
        /// Sells count items of the stack with this id for their sell price.
        /// </summary>
        public static void SendItemSellRequset(long itemId, int count)
        {
            PBItemSellMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBItemSellMessage>();
            msg.request.id = itemId;
            msg.request.count = count;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ITEM_SELL;
            baseMessage.itemSell = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendItemSellRequset id: " + itemId + ", count: " + count);
        }

        /// <summary>
        /// Enhances an equip to targetLevel; -1 asks for as many levels as the gold allows.
        /// addedLevels is how many levels the screen already showed the player as gained.
        /// </summary>
        public static void SendEquipEnhanceRequset(long equipId, int targetLevel, int addedLevels)
        {
            PBEquipEnhanceMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBEquipEnhanceMessage>();
            msg.request.id = equipId;
            msg.request.level = targetLevel;
            msg.request.count = addedLevels;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.EQUIP_ENHANCE;
            baseMessage.equipEnhance = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendEquipEnhanceRequset id: " + equipId + ", level: " + targetLevel + ", added: " + addedLevels);
        }

        /// <summary>
        /// Combines equip fragments of this gid into their equip.
        /// </summary>
        public static void SendEquipFragmentSynthesisRequset(int fragmentGid)
        {
            PBSynthesisEquipMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBSynthesisEquipMessage>();
            msg.request.gid = fragmentGid;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.EQUIP_SYNTHESIS;
            baseMessage.synthesisEquip = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendEquipFragmentSynthesisRequset gid: " + fragmentGid);
        }

        /// <summary>
        /// Decomposes equipment; the request names nothing (PBEquipDecomposeMessage).
        /// </summary>
        public static void SendEquipDecomposeRequset()
        {
            PBEquipDecomposeMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBEquipDecomposeMessage>();

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.EQUIP_DECOMPOSE;
            baseMessage.equipDecompose = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendEquipDecomposeRequset");
        }

        /// <summary>
        /// Sets the gem into the equip's slot.
        /// </summary>
        public static void SendGemInlayRequset(long equipId, long gemId, int slot)
        {
            PBGemInlayMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBGemInlayMessage>();
            msg.request.equipId = equipId;
            msg.request.gemId = gemId;
            msg.request.slot = slot;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.GEM_INLAY;
            baseMessage.gemInlay = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendGemInlayRequset equip: " + equipId + ", gem: " + gemId + ", slot: " + slot);
        }

        /// <summary>
        /// Takes the gem out of the equip's slot.
        /// </summary>
        public static void SendGemUnInlayRequset(long equipId, int slot)
        {
            PBGemUnInlayMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBGemUnInlayMessage>();
            msg.request.equipId = equipId;
            msg.request.slot = slot;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.GEM_UNINLAY;
            baseMessage.gemUnInlay = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendGemUnInlayRequset equip: " + equipId + ", slot: " + slot);
        }

        /// <summary>
        /// Combines gems of one type and level into a gem of the next level.
        /// </summary>
        public static void SendGemSynthesisRequset(int level, int type, int gid)
        {
            PBGemSynthesisMessage msg = HttpMessageBuilder.Instance.BuildCommonMessage<PBGemSynthesisMessage>();
            msg.request.level = level;
            msg.request.type = type;
            msg.request.gid = gid;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.GEM_SYNTHESIS;
            baseMessage.gemSynthesis = msg;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendGemSynthesisRequset level: " + level + ", type: " + type + ", gid: " + gid);
        }
    }
}
