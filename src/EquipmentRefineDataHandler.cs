/*
 * Parses the refine reply and passes its newEquipment to updatePlayerEquipment on the shared
 * playerEquipmentData. The event is raised only after that, so listeners read data that is already
 * updated.
 */
using UnityEngine;

public class EquipmentRefineDataHandler : BaseHandler
{
	public EquipmentRefineDataHandler()
	{
	}

	public override void handleJson( int tCmd, string tJsonData )
	{
		JSONObject jsonObject = new JSONObject();
		jsonObject.ParseJson(tJsonData);
		GameData.singleTon().equipmentRefineData = EquipmentDataParser.parseEquipmentRefineData(jsonObject);
		PlayerEquipmentData.updatePlayerEquipment(ref GameData.singleTon().playerEquipmentData, GameData.singleTon().equipmentRefineData.newEquipment);
		GameData.singleTon().callEvent(tCmd);
	}
}
