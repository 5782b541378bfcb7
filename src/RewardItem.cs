	/// <summary>
	/// 兑换所得的物品奖励
	/// </summary>
	public struct RewardItem {
		/// <summary>
		/// Holds the same itemID and count pair as DropItem, declared in the opposite order.
		/// </summary>
		public int itemID;
		public int count;
		};
