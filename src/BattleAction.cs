using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// 战斗动作
/// </summary>
public struct BattleAction {
	/// <summary>
	/// 攻击动作角色列表
	/// </summary>
	public long[] attackerIDs;

	/// <summary>
	/// 攻击动作角色
	/// </summary>
	public long attackerID;

	/// <summary>
	/// 被击者信息
	/// </summary>
	public long suffererID;
	/// <summary>
	/// 使用技能ID
	/// </summary>
	public int skillID;

	/// <summary>
	/// 被击者列表
	/// </summary>
	public List<BattleSufferer> sufferers;

};
