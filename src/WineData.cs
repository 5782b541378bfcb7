using UnityEngine;

public struct WineData
{
	// 灌酒等级
	public int wineLevel;
	// 当前经验
	public int exp;
	// 当前时间
	public long time;
}
