/*
 * Parses the hero-change reply into heroChangeData, then copies the equipment and skills it
 * returns into the player's shared lists before raising the event. Equipment is matched by
 * equipmentIndex and skills by skillIndex, and every matching entry is overwritten. A returned
 * item with no matching entry is not added.
 */
using UnityEngine;

public class HeroChangeDataHandler : BaseHandler
{
	public HeroChangeDataHandler()
	{
	}

	public override void handleJson( int tCmd, string tJsonData )
	{
		JSONObject jsonObject = new JSONObject();
		jsonObject.ParseJson(tJsonData);
		GameData.singleTon().heroChangeData = HeroDataParser.parseHeroChangeData(jsonObject);
		for(int i=0;i<GameData.singleTon().heroChangeData.equipments.Count;i++)
		{
			PlayerEquipment tempPE = GameData.singleTon().heroChangeData.equipments[i];
			for(int j=0;j<GameData.singleTon().playerEquipmentData.playerEquipments.Count;j++)
			{
				PlayerEquipment needPE = GameData.singleTon().playerEquipmentData.playerEquipments[j];
				// The inner loop does not stop at the first match, so every owned entry with this
				// index is replaced.
				if(needPE.equipmentIndex == tempPE.equipmentIndex)
				{
					GameData.singleTon().playerEquipmentData.playerEquipments[j] = tempPE;
				}
			}
		}
		
		for(int i=0;i<GameData.singleTon().heroChangeData.skills.Count;i++)
		{
			PlayerSkill tempPE = GameData.singleTon().heroChangeData.skills[i];
			for(int j=0;j<GameData.singleTon().playerSkillData.playerSkills.Count;j++)
			{
				PlayerSkill needPE = GameData.singleTon().playerSkillData.playerSkills[j];
				// Skills are matched by skillIndex, the same way equipment is matched above.
				if(needPE.skillIndex == tempPE.skillIndex)
				{
					GameData.singleTon().playerSkillData.playerSkills[j] = tempPE;
				}
			}
		}
		
		GameData.singleTon().callEvent(tCmd);
	}
}
