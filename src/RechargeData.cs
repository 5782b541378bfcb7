/*
 * Holds the recharge item list and the account totals parsed from a recharge reply.
 */
using System.Collections.Generic;
public class RechargeData{
	public List<RechargeItem> items;
	public int CurrentCoinCount;
	public int CurrentTotalRechargeCount;
	public int CurrentVipLevel;
	public string NewOrderID;
	
	public int count;
}
