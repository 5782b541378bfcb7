/// <summary>
/// Plain fields for one purchasable recharge item, filled from JSON.
/// </summary>
public class RechargeItem {
	public int Id;
	public string Description;
	public int Count;
	public int HandselCount;
	public int OriginalPrice;
	public int Price;
	public int Order;
}
