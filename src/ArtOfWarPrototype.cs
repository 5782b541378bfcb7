/*
 * Holds the ArtOfWarData rows as a public list, with no lookup helpers.
 */
using System.Collections.Generic;

public class ArtOfWarPrototype
{
	public List<ArtOfWarData> artOfWars;
	public ArtOfWarPrototype ()
	{
	}
}
