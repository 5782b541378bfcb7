/// <summary>
/// 随机钥匙
/// </summary>
public struct RandomKey {
	
	/// <summary>
	/// Two strings only: a key name and its icon name.
	/// </summary>
	public string keyName;
	
	public string keyIcon;
};
