/*
 * A rank, name, 64-bit damage and token count, with a hasKiller flag alongside them.
 */
using UnityEngine;

/// <summary>
/// 最后一击者
/// </summary>
public struct BossKiller
{
	
	public bool hasKiller;
	
	public int rank;
	
	public string playerName;
	
	public long damage;
	
	public int tokenCount;
}
