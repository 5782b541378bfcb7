/*
 * Holds the list of tip data, with no lookups.
 */
using System.Collections.Generic;

public class TipPrototype {
	public List<TipData> tips;	
}
