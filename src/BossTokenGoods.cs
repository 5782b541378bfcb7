/*
 * Describes one shop entry bought with tokens: the item it gives, how many, the required level,
 * the price and the display order.
 */
using UnityEngine;

/// <summary>
/// 代币商品
/// </summary>
public struct BossTokenGoods
{
	
	public int goodsID;
	
	public string goodsName;
	
	public string goodsInformation;
	
	public string goodsDetail;
	
	public int itemID;
	
	public int itemRequiredLevel;
	
	public int itemCount;
	
	public int price;
	
	public int order;
}
