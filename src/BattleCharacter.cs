using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// 战斗角色，英雄与敌人都是这个角色
/// </summary>
public struct BattleCharacter {
	/// <summary>
	/// 角色的Id
	/// </summary>
	public long characterID;

	/// <summary>
	/// 英雄的ID
	/// </summary>
	public int heroID;

	/// <summary>
	/// 模型ID
	/// </summary>
	public int modelID;

	/// <summary>
	/// 角色的名字
	/// </summary>
	public string name;

	/// <summary>
	/// Icon资源名
	/// </summary>
	public string iconName;

	/// <summary>
	/// 武将等级
	/// </summary>
	public int level;

	/// <summary>
	/// 总生命值
	/// </summary>
	public int totalHP;

	/// <summary>
	/// 当前生命值
	/// </summary>
	public int currentHP;

	/// <summary>
	/// 攻击顺序
	/// </summary>
	public int order;

	/// <summary>
	/// Buff
	/// </summary>
	public List<CharacterBuff> buffs;
};
