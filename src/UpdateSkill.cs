/*
 * Carries an update command code with a player skill and its index.
 */
using UnityEngine;

public struct UpdateSkill
{
	public int updateCommand;
	public PlayerSkill playerSkill;
	public long playerSkillIndex;
}
