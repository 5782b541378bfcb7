using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// 战斗结果
/// </summary>
public struct BattleResult {
	/// <summary>
	/// 声望
	/// </summary>
	public int prestige;

	/// <summary>
	/// 经验
	/// </summary>
	public int exp;

	/// <summary>
	/// 得到的星星数
	/// </summary>
	public int starLevel;

	/// <summary>
	/// 是否全星首通
	/// </summary>
	public bool isFirstAllStar;

	/// <summary>
	/// 金钱
	/// </summary>
	public int gold;

	/// <summary>
	/// 贡献度
	/// </summary>
	public int contribution;

	/// <summary>
	/// 部队英雄列表
	/// </summary>
	public List<CharacterResult> heros;

	/// <summary>
	/// 敌人列表
	/// </summary>
	public List<CharacterResult> enemys;

};
