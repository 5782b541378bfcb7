/*
 * Holds the current tab, its goods list and a selected index, refilled whenever a goods event
 * arrives. Both list events share refreshList, which picks the list by currentTab. A gift purchase
 * sends count 1 at once; an item purchase opens TipShopCountView and waits for its sureEvent.
 * isShoping stays true from initView until OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 商城: 道具页(itemGoodsData)和礼包页(giftGoodsData). 选中商品后购买(buyGoodsData),
/// 道具先选数量. 购买得到的物品由 obtainItemMessage 推送, 商城打开时以 TipShopItemView 显示.
/// </summary>
public class View_ShopList : BaseView
{
	public UILabel labelGoods;	// 当前页的商品
	public UILabel labelGold;	// 玩家的元宝

	List<Goods> goods = new List<Goods>();
	int currentTab = 0;	// 0 道具, 1 礼包
	int currentIndex = -1;

	void OnEnable()
	{
		GameData.singleTon().registerEvent(CommandName.itemGoodsData, refreshList);
		GameData.singleTon().registerEvent(CommandName.giftGoodsData, refreshList);
		GameData.singleTon().registerEvent(CommandName.buyGoodsData, buyFinish);
		GameData.singleTon().registerEvent(CommandName.playerData, refreshGold);
	}

	void OnDestroy()
	{
		GameData.singleTon().unregisterEvent(CommandName.itemGoodsData, refreshList);
		GameData.singleTon().unregisterEvent(CommandName.giftGoodsData, refreshList);
		GameData.singleTon().unregisterEvent(CommandName.buyGoodsData, buyFinish);
		GameData.singleTon().unregisterEvent(CommandName.playerData, refreshGold);
		// Clears the shared shopView only when it still refers to this instance, leaving any other
		// assigned view in place.
		GameData.singleTon().isShoping = false;
		if (PopViewManager.shopView == this)
		{
			PopViewManager.shopView = null;
		}
	}

	public override void initView()
	{
		base.initView();
		transform.localPosition = new Vector3(0, 0, -500);
		GameData.singleTon().isShoping = true;
		refreshGold();
		chooseTab("0");
	}

	void refreshGold()
	{
		labelGold.text = NounMapper.getShortNumber(GameData.singleTon().playerData.gold);
	}

	/* 切页: "0" 道具, "1" 礼包 */
	void chooseTab(string pTabStr)
	{
		currentTab = int.Parse(pTabStr);
		// Switching tabs drops the selection and refetches, so goods keeps the old tab's list
		// until the reply arrives.
		currentIndex = -1;
		PopViewManager.showWaiting(true);
		if (currentTab == 0)
		{
			ItemDataRequester.requestItemGoodsData();
		}
		else
		{
			ItemDataRequester.requestGiftGoodsData();
		}
	}

	void refreshList()
	{
		PopViewManager.showWaiting(false);
		// Either list event refills from the list matching currentTab, not from the event that
		// fired.
		goods = currentTab == 0 ? GameData.singleTon().itemGoodsData.itemGoods : GameData.singleTon().giftGoodsData.giftGoods;

		string tText = string.Empty;
		foreach (Goods tGoods in goods)
		{
			tText += tGoods.goodsName + " X" + tGoods.itemCount + "  " + tGoods.currentPrice;
			if (currentTab == 1)
			{
				// Gift rows end in a tick once bought, else the required level: an unbought level
				// 10 gift shows "  LV.10".
				tText += tGoods.alreadyBought ? "  √" : "  LV." + tGoods.level;
			}
			tText += "\n";
		}
		labelGoods.text = tText;
	}

	/* 购买第 pIndexStr 个商品 */
	void buy(string pIndexStr)
	{
		currentIndex = int.Parse(pIndexStr);
		Goods tGoods = goods[currentIndex];
		if (currentTab == 1)
		{
			// A gift already bought or above the player's level is ignored without a message:
			// level 10 with player level 9 returns here.
			if (tGoods.alreadyBought || GameData.singleTon().playerData.playerLevel < tGoods.level)
			{
				return;
			}
			sureBuy(1);
			return;
		}
		// 道具先选择数量
		TipShopCountView tCountView = NGUITools.AddChild(PopViewManager.uiRoot, Resources.Load("UI/PopViews/TipViews/TipShopCountView") as GameObject).GetComponent<TipShopCountView>();
		tCountView.initTipShopCountView(ItemPrototype.getItemDataByID(tGoods.itemID).itemIcon, tGoods.currentPrice);
		// sureBuy gets the chosen count and reads goods[currentIndex] at that moment, not when the
		// dialog opened.
		tCountView.sureEvent += sureBuy;
	}

	void sureBuy(int pCount)
	{
		PopViewManager.showWaiting(true);
		ItemDataRequester.requestBuyGoodsData(goods[currentIndex].goodsID, pCount);
	}

	void buyFinish()
	{
		// Item purchases leave the list unchanged; the gold label updates only through the
		// playerData event.
		PopViewManager.showWaiting(false);
		// 礼包只能买一次, 重新取礼包列表
		if (currentTab == 1)
		{
			chooseTab("1");
		}
	}
}
