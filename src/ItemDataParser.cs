/*
 * Parses shop and item-use replies and keeps the shop lists ordered. parseGoodsData reads one
 * Goods, adding extra fields for gifts (pType 1) and VIP gifts (pType 2), and the list parsers
 * wrap it for the prop, gift and VIP lists. The gift and item holders sort their lists on the
 * GameData singleton in place by order, while VIP goods are kept sorted by level as they are
 * inserted.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuyGoodsData
{
	public int state;
	public int leftGold;
}
public class GiftGoodsData
{
	public List<Goods> giftGoods; 
	/// <summary>
	/// Returns true at the first gift whose required level is at or below the player's level and
	/// which has not been bought; an empty list gives false.
	/// </summary>
	public static bool hasNew()
	{
		foreach(Goods goodsItem in GameData.singleTon().giftGoodsData.giftGoods)
		{
			if(GameData.singleTon().playerData.playerLevel >= goodsItem.level && !goodsItem.alreadyBought)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Bubble sort by ascending order on the shared list. Equal orders are never swapped, so their
	/// relative order is kept. With orders 3,1,2 the first pass gives 1,2,3; the final line writes
	/// back the same list object.
	/// </summary>
	public static void sort()
	{
		List<Goods> goodsList = GameData.singleTon().giftGoodsData.giftGoods;
		for(int i = 0; i <  goodsList.Count; i ++)
		{
			for(int j = 0; j < goodsList.Count - i -1; j ++)
			{
				if(goodsList[j].order > goodsList[j+1].order)
				{
					Goods tempVipGoods = goodsList[j];
					goodsList[j] = goodsList[j+1];
					goodsList[j+1] = tempVipGoods;
				}
			}
		}
		GameData.singleTon().giftGoodsData.giftGoods = goodsList;
	}
}
public class ItemUseData
{
	public long itemIndex;
	public int type;
	public int useCount;
	public int addValue;
	public string message;
}
public class ItemGoodsData
{
	public List<Goods> itemGoods; 
	/// <summary>
	/// Uses the same in-place bubble sort as GiftGoodsData.sort, applied to
	/// itemGoodsData.itemGoods.
	/// </summary>
	public static void sort()
	{
		List<Goods> goodsList = GameData.singleTon().itemGoodsData.itemGoods;
		for(int i = 0; i <  goodsList.Count; i ++)
		{
			for(int j = 0; j < goodsList.Count - i -1; j ++)
			{
				if(goodsList[j].order > goodsList[j+1].order)
				{
					Goods tempVipGoods = goodsList[j];
					goodsList[j] = goodsList[j+1];
					goodsList[j+1] = tempVipGoods;
				}
			}
		}
		GameData.singleTon().itemGoodsData.itemGoods = goodsList;
	}
}
public class VipGoodsData
{
	public List<Goods> vipGoods;
}
public class ItemDataParser
{
	public static ItemUseData parseItemUseData(JSONObject pJson)
	{
		ItemUseData data = new ItemUseData();
		data.type = pJson.getInt("type");
		data.addValue = pJson.getInt("value");
		return data;
	}
	/// <summary>
	/// pType 0 reads only the common fields. Type 1 adds content, the required player level and the
	/// bought flag. Type 2 puts the required VIP level into the same level field and also fills
	/// items from "itemList". alreadyBought is true only when "alreadyBuy" equals 1, and items
	/// stays empty unless pType is 2.
	/// </summary>
	public static Goods parseGoodsData(JSONObject pJson,int pType = 0)
	{
		Goods goodsItem = new Goods();
		goodsItem.goodsID = pJson.getInt("merchandiseId");
		goodsItem.order = pJson.getInt("order");
		goodsItem.goodsType = pJson.getInt("merchandiseType");
		goodsItem.goodsName = pJson.getStr("merchandiseName");
		goodsItem.itemID = pJson.getInt("itemId");
		goodsItem.itemCount = pJson.getInt("itemCount");
		goodsItem.originalPrice = pJson.getInt("originalPrice");
		goodsItem.currentPrice = pJson.getInt("currentPrice");
		goodsItem.saleType = pJson.getInt("saleType");
		goodsItem.items = new List<ObtainItem>();
		if(pType == 1)//gift
		{
			goodsItem.goodsContent = pJson.getStr("content");
			goodsItem.level = pJson.getInt("needPlayerLv");
			goodsItem.alreadyBought = pJson.getInt("alreadyBuy") == 1;
		}
		else if(pType == 2) //vip gift
		{
			goodsItem.goodsContent = pJson.getStr("content");
			goodsItem.level = pJson.getInt("needVipLv");
			goodsItem.alreadyBought = pJson.getInt("alreadyBuy") == 1;
			foreach(JSONObject obtainJson in pJson.GetField("itemList",JSONObject.Type.NULL).list)
			{
				ObtainItem message = new ObtainItem();
				message.itemID = obtainJson.getInt("itemId");
				message.count = obtainJson.getInt("count");
				goodsItem.items.Add(message);
			}
		}
		return goodsItem;
	}
	
	public static ItemGoodsData parseItemGoodsData(JSONObject pJson)
	{
		ItemGoodsData itemGoodsData = new ItemGoodsData();
		itemGoodsData.itemGoods = new List<Goods>();
		JSONObject goodsJson = pJson.GetField("merchandisePropData",JSONObject.Type.NULL);
		foreach(JSONObject good in goodsJson.list)
		{
			itemGoodsData.itemGoods.Add(parseGoodsData(good));
		}
		return itemGoodsData;
	}
	
	public static GiftGoodsData parseGiftGoodsData(JSONObject pJson)
	{
		GiftGoodsData giftGoodsData = new GiftGoodsData();
		giftGoodsData.giftGoods = new List<Goods>();
		JSONObject giftGoodsJson = pJson.GetField("merchandiseGiftData",JSONObject.Type.NULL);
		foreach(JSONObject good in giftGoodsJson.list)
		{
			giftGoodsData.giftGoods.Add(parseGoodsData(good,1));
		}
		return giftGoodsData;
	}
	
	/// <summary>
	/// Each insertion keeps vipGoods ascending by level. The new item goes after every leading
	/// entry with a lower level and before the first entry with an equal or higher one. For
	/// existing levels 1,3 and a new 3, insertIndex ends at 1, giving 1, new 3, old 3.
	/// </summary>
	public static VipGoodsData parseVipGoodsData(JSONObject pJson)
	{
		VipGoodsData vipGoodsData = new VipGoodsData();
		vipGoodsData.vipGoods = new List<Goods>();
		JSONObject vipGoodsJson = pJson.GetField("vipGiftData",JSONObject.Type.NULL);
		foreach(JSONObject good in vipGoodsJson.list)
		{
			Goods vipGoods = parseGoodsData(good,2);
			int insertIndex = 0;
			for(int i = 0; i < vipGoodsData.vipGoods.Count; i ++)
			{
				if(vipGoods.level > vipGoodsData.vipGoods[i].level)
				{
					insertIndex = i+1 ;
				}
				else
				{
					break;
				}
			}
			vipGoodsData.vipGoods.Insert(insertIndex, vipGoods);
		}
		return vipGoodsData;
	}

	/// <summary>
	/// Only the remaining gold is read, from "surplusGold".
	/// </summary>
	public static BuyGoodsData parseBuyGoodsData(JSONObject pJson)
	{
		BuyGoodsData buyGoodsData = new BuyGoodsData();
		buyGoodsData.leftGold = pJson.getInt("surplusGold");
		return buyGoodsData;
	}
}
