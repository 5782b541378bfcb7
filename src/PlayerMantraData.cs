public class PlayerMantraData
{
	/// <summary>
	/// 当前仙法的等级
	/// </summary>
	public int mantraLevel;

	/// <summary>
	/// 当前仙法的经验
	/// </summary>
	public int currentExp;

	public PlayerMantraData ()
	{
	}
}
