/*
 * Parses the update reply and passes its newEquipment to updatePlayerEquipment on the shared
 * playerEquipmentData. The event is raised only after that, so listeners read data that is already
 * updated.
 */
using UnityEngine;

public class EquipmentUpdateDataHandler : BaseHandler
{
	public EquipmentUpdateDataHandler()
	{
	}

	public override void handleJson( int tCmd, string tJsonData )
	{
		JSONObject jsonObject = new JSONObject();
		jsonObject.ParseJson(tJsonData);
		GameData.singleTon().equipmentUpdateData = EquipmentDataParser.parseEquipmentUpdateData(jsonObject);
		PlayerEquipmentData.updatePlayerEquipment(ref GameData.singleTon().playerEquipmentData, GameData.singleTon().equipmentUpdateData.newEquipment);
		GameData.singleTon().callEvent(tCmd);
	}
}
