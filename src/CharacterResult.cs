using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// 角色结果
/// </summary>
public struct CharacterResult {
	/// <summary>
	/// 角色的Id
	/// </summary>
	public long characterID;

	/// <summary>
	/// 是否死亡
	/// </summary>
	public int isDead;

	/// <summary>
	/// 老等级
	/// </summary>
	public int oldLevel;

	/// <summary>
	/// 新等级
	/// </summary>
	public int newLevel;

};
