/*
 * Holds one boss's model, name and level with three HP figures, each a 64-bit long.
 */
using UnityEngine;

/// <summary>
/// Boss详细信息
/// </summary>
public struct BossDetail
{
	
	public int modelID;
	
	public string bossName;

	public int bossLevel;
	
	public long currentHP;
	
	public long totalHP;
	
	public long angryHP;
}
