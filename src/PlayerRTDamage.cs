/// <summary>
/// 玩家的实时伤害
/// </summary>
public struct PlayerRTDamage {
	
	public int rank;
	
	public string name;
	
	/// <summary>
	/// damage is a 64-bit long, matching the other boss damage records.
	/// </summary>
	public long damage;
}
