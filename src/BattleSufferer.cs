using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// 受击者信息
/// </summary>
public struct BattleSufferer {
	/// <summary>
	/// 受击者ID
	/// </summary>
	public long suffererID;

	/// <summary>
	/// 扣除生命值
	/// </summary>
	public int hurtPoint;

	/// <summary>
	/// 是否致命
	/// </summary>
	public int isDead;

	/// <summary>
	/// 是否会心一击
	/// </summary>
	public int isCritical;

	/// <summary>
    /// 是否命中
	/// </summary>
	public int isHit;

	/// <summary>
	/// 是否防御
	/// </summary>
	public int isDefense;

};
