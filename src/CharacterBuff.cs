using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// 角色的Buff
/// </summary>
public struct CharacterBuff {
	/// <summary>
	/// 角色ID
	/// </summary>
	public long characterID;

	/// <summary>
	/// 技能索引
	/// </summary>
	public int index;

	/// <summary>
	/// 技能ID
	/// </summary>
	public int skillID;
};
