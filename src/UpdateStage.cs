/*
 * Carries an update command code with a player stage and its integer ID.
 */
using UnityEngine;

public struct UpdateStage
{
	public int updateCommand;
	public PlayerStage playerStage;
	public int playerStageID;
}
