using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// 武将角色的行动顺序
/// </summary>
public struct CharacterOrder {

	/// <summary>
	/// 角色ID
	/// </summary>
	public long characterID;

	/// <summary>
	/// 角色的行动顺序
	/// </summary>
	public int order;
};
