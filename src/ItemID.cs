/*
 * Holds fixed item IDs that the game code refers to by name.
 */
using UnityEngine;

public class ItemID
{
	// 打开庖厨的道具
	public const int id_1000010 = 1000010;
}
