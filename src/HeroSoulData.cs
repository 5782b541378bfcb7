/// <summary>
/// 武将英雄魂
/// </summary>
public struct HeroSoulData {
	
	public int heroID;
	
	public string name;
	
	public string description;
	
	/// <summary>
	/// needCount is an int kept per heroID; HeroData separately holds a recruitRequiredSoulCount.
	/// </summary>
	public int needCount;
}
;
