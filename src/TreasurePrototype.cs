/*
 * Holds the list of treasure data, with no lookups.
 */
using System.Collections.Generic;

public class TreasurePrototype
{
	public List<TreasureData> treasures;
}
