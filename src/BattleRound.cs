using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// 战斗回合
/// </summary>
public struct BattleRound {
	/// <summary>
	/// 回合号
	/// </summary>
	public int roundNumber;

	/// <summary>
	/// 回合标志
	/// </summary>
	public int roundFlag;

	/// <summary>
	/// 攻击顺序
	/// </summary>
	public List<CharacterOrder> heroOrders;

	/// <summary>
	/// 攻击顺序
	/// </summary>
	public List<CharacterOrder> enemyOrders;

	/// <summary>
	/// 角色行为列表
	/// </summary>
	public List<BattleAction> actions;

	/// <summary>
	/// 最后一回合
	/// </summary>
	public FinalRound duel;
};
