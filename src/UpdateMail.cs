/*
 * Carries an update command code with a player mail and its index.
 */
using UnityEngine;

public struct UpdateMail
{
	public int updateCommand;
	public PlayerMail playerMail;
	public long mailIndex;
}
