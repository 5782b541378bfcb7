/*
 * Parses the enhance reply into GameData.equipmentEnhanceData, then raises the command's event so
 * that listeners can read the stored result.
 */
using UnityEngine;

public class EquipmentEnhanceDataHandler : BaseHandler
{
	public EquipmentEnhanceDataHandler()
	{
	}

	public override void handleJson( int tCmd, string tJsonData )
	{
		JSONObject jsonObject = new JSONObject();
		jsonObject.ParseJson(tJsonData);
		GameData.singleTon().equipmentEnhanceData = EquipmentDataParser.parseEquipmentEnhanceData(jsonObject);
		GameData.singleTon().callEvent(tCmd);
	}
}
