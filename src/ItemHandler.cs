/*
 * The shop and item handlers parse a payload with ItemDataParser, replace the matching GameData
 * field, apply any follow-up to shared state, and then call callEvent with the command id. A
 * purchase also copies the remaining gold into playerData and calls the player-data event. The
 * gift and item lists are put in order with a static sort before listeners run.
 */
using UnityEngine;

public class BuyGoodsDataHandler : BaseHandler
{
    public BuyGoodsDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().buyGoodsData = ItemDataParser.parseBuyGoodsData(recData);
		// The gold balance comes from the purchase reply itself. This line needs buyGoodsData to
		// be set by the line above and playerData to be non-null, or the dereference throws.
		GameData.singleTon().playerData.gold = GameData.singleTon().buyGoodsData.leftGold;
		// The player-data event is raised before the purchase event, so player-data listeners have
		// seen the new gold before purchase listeners run.
		GameData.singleTon().callEvent(CommandName.playerData);
        GameData.singleTon().callEvent(tCmd);
    }
}

public class GiftGoodsDataHandler : BaseHandler
{
    public GiftGoodsDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().giftGoodsData = ItemDataParser.parseGiftGoodsData(recData);
		GiftGoodsData.sort();
        // The null check limits the notification-sign refresh to times when a top manager is
        // present. With no top manager, the gift data is still stored and callEvent still runs.
        if (GameData.singleTon().currentTopMgr != null) {
            GameData.singleTon().currentTopMgr.funcMgr.showNotificationSigns_YuanMen();
        }
        GameData.singleTon().callEvent(tCmd);
    }
}

public class ItemGoodsDataHandler : BaseHandler
{
    public ItemGoodsDataHandler()
    {
    }
    
    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().itemGoodsData = ItemDataParser.parseItemGoodsData(recData);
        ItemGoodsData.sort();
        GameData.singleTon().callEvent(tCmd);
    }
}

public class ItemUseDataHandler : BaseHandler
{
    public ItemUseDataHandler()
    {
    }
    
    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().itemUseData = ItemDataParser.parseItemUseData(recData);
        GameData.singleTon().callEvent(tCmd);
    }
}

public class VipGoodsDataHandler : BaseHandler
{
    public VipGoodsDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().vipGoodsData = ItemDataParser.parseVipGoodsData(recData);
        GameData.singleTon().callEvent(tCmd);
    }
}
