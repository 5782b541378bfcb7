/*
 * Describes one shop listing with its original and current prices, a bought flag, start and end
 * times as longs, and an ObtainItem list that stays null until assigned.
 */
using System.Collections.Generic;
/// <summary>
///商品
/// </summary>
public struct Goods {
	
	public int goodsID;
	
	public int goodsType;
	
	public int order;
	
	public string goodsName;
	
	public string goodsContent;
	
	public int itemID;
	
	public int itemCount;
	
	public int level;
	
	public int originalPrice;
	
	public int currentPrice;
	
	public int saleType;
	
	public bool alreadyBought;
	
	public long startTime;
	
	public long endTime;
	
	public List<ObtainItem> items;
}
