/*
 * Parses the sell reply and adds totalMoney to the player's money. It then removes each sold
 * equipment index from playerEquipmentData, hides the waiting indicator, shows a money tip and
 * raises the command's event.
 */
using UnityEngine;

public class EquipmentSellDataHandler : BaseHandler
{
	public EquipmentSellDataHandler()
	{
	}

	public override void handleJson( int tCmd, string tJsonData )
	{
		JSONObject jsonObject = new JSONObject();
		jsonObject.ParseJson(tJsonData);
		GameData.singleTon().equipmentSellData = EquipmentDataParser.parseEquipmentSellData(jsonObject);
		// Adds the sale total to the current money; for example, a totalMoney of 500 on a balance
		// of 1200 gives 1700.
		GameData.singleTon().playerData.money += GameData.singleTon().equipmentSellData.totalMoney;
		foreach(long equipmentIndex in GameData.singleTon().equipmentSellData.soldEquipmentIndexes)
		{
			PlayerEquipmentData.deletePlayerEquipmentOfIndex(ref GameData.singleTon().playerEquipmentData, equipmentIndex);
		}
        PopViewManager.showWaiting(false);
        PopViewManager.showTipGetFortune(FortuneType.money, GameData.singleTon().equipmentSellData.totalMoney);
		GameData.singleTon().callEvent(tCmd);
	}
}
