/*
 * Pairs a monster ID with its display name for one wave entry.
 */
using UnityEngine;

public struct WaveMonster
{
	public int monsterID;
	public string monsterName;
}
