/*
 * A per-level record of the required experience and the increases to ap, dp, hp and mp.
 */
using UnityEngine;

/// <summary>
/// 圣咒的数据
/// </summary>
public struct MantraData
{
	
	public int level;
	
	public int needEXP;
	
	public int apIncrement;
	
	public int dpIncrement;
	
	public int hpIncrement;
	
	public int mpIncrement;
}
