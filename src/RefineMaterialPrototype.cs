/*
 * Holds refine material data with two static lookups over a given prototype: by materialID, which
 * returns the first match, and by type, which returns every match in list order.
 */
using System.Collections.Generic;

public class RefineMaterialPrototype
{
	public List<RefineMaterialData> refineMaterials;
	
	public static RefineMaterialData getRefineMaterialDataByID(RefineMaterialPrototype pMaterialPrototype, int pMaterialID)
	{
		foreach(RefineMaterialData _refineMaterial in pMaterialPrototype.refineMaterials)
		{
			if(_refineMaterial.materialID == pMaterialID)
			{
				return _refineMaterial;
			}
		}
		
		// No match returns a new default RefineMaterialData, never null.
		return new RefineMaterialData();
	}
	
	public static List<RefineMaterialData> getRefineMaterialsOfEquipmentType(RefineMaterialPrototype pMaterialPrototype, int pEquipmentType)
	{
		List<RefineMaterialData> _materials = new List<RefineMaterialData>();
		foreach(RefineMaterialData _material in pMaterialPrototype.refineMaterials)
		{
			if(_material.type == pEquipmentType)
			{
				_materials.Add(_material);	
			}
		}
		
		// The list is empty when no material has that type.
		return _materials;
	}
}
