using UnityEngine;

public struct VipData
{
	// VIP 等级数
	public int level;
	// 购买此VIP等级需要的钻石
	public int goldRequired;
	// VIP等级描述
	public string description;
}
