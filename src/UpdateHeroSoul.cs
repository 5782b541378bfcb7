/*
 * Carries an update command code with a player hero soul and its index.
 */
using UnityEngine;

public struct UpdateHeroSoul
{
	public int updateCommand;
	public PlayerHeroSoul playerHeroSoul;
	public long playerHeroSoulIndex;
}
