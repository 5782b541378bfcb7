/*
 * Holds relationship data. The lookup returns the first entry with the given relationID, or a new
 * default RelationshipData when none matches.
 */
using System.Collections.Generic;

public class RelationshipPrototype
{
	public List<RelationshipData> relationships;
	
	public static RelationshipData getRelationshipPrototypeByID(RelationshipPrototype pRelationshipPrototype, int pRelationID)
	{
		foreach(RelationshipData _relationData in pRelationshipPrototype.relationships)
		{
			if(_relationData.relationID == pRelationID)
			{
				return _relationData;
			}
		}
		
		return new RelationshipData();
	}
}
