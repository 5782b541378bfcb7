/*
 * Carries an update command code with a player item and its index.
 */
using UnityEngine;

public struct UpdateItem
{
	public int updateCommand;
	public PlayerItem playerItem;
	public long playerItemIndex;
}
