/*
 * One boss ranking row holding rank, player name, 64-bit damage and token count.
 */
using UnityEngine;

/// <summary>
/// Boss战排行榜的项目
/// </summary>
public struct BossPlayerRankItem
{
	
	public int rank;
	
	public string playerName;
	
	public long damage;
	
	public int tokenCount;
}
