/// <summary>
/// 签到奖励数据
/// </summary>
public struct SignInRewardData {
	
	public int itemID;
	
	public int itemCount;
	
	/// <summary>
	/// index and type are plain ints held beside the reward's item, count and icon.
	/// </summary>
	public int index ;
	
	public int type ;

	public string iconName;
};
