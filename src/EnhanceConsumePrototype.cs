/*
 * Finds the enhance cost for one equipment at a given level, taking the cost column from the
 * equipment's quality.
 */
using System.Collections.Generic;

public class EnhanceConsumePrototype
{

    public List<EnhanceConsumeData> enhanceConsumes;

    public EnhanceConsumePrototype ()
	{
	}

	/// <summary>
	/// 根据等级和装备的类型获取本身的进阶消耗数据
	/// </summary>
	/// <returns>The consume of equipment.</returns>
	/// <param name="pConsumePrototype">P consume prototype.</param>
	/// <param name="pEquipmentID">P equipment I.</param>
	/// <param name="pLevel">P level.</param>
	public static int getConsumeOfEquipment(EnhanceConsumePrototype pConsumePrototype, int pEquipmentID, int pLevel)
	{
		// The equipment's type and quality come from the equipment prototype held in GameData.
		EquipmentData tEquipmentData = EquipmentPrototype.getEquipmentPrototype (GameData.singleTon ().equipmentPrototype, pEquipmentID);
		foreach (EnhanceConsumeData t in pConsumePrototype.enhanceConsumes) {
			if (t.level == pLevel) {
				// The first row that matches both level and type decides the cost: quality 1 to 4
				// picks the white, green, blue or purple column.
				if (t.type == tEquipmentData.equipmentType) {
					if (tEquipmentData.quality == 1) {
						return t.whiteConsume;
					} else if (tEquipmentData.quality == 2) {
						return t.greenConsume;
					} else if (tEquipmentData.quality == 3) {
						return t.blueConsume;
					} else if (tEquipmentData.quality == 4) {
						return t.purpleConsume;
					}
				}
			}
		}
		// Returned when no row matches or the quality is outside 1 to 4.
		return 0;
	}

}
