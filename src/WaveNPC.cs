using UnityEngine;
using System.Collections.Generic;

public struct WaveNPC
{
	// NPC id
	public int npcID;
	// 可见英雄数
	public int heroNumber;
	// 可见怪物数
	public int monsterNumber;
	// 怪物组
	public List<WaveMonster> monsters;
	// 是否有随机事件激发条件
	public int hasRandomKey;
	// 随机激发条件
	public RandomKey randomKey;
}
