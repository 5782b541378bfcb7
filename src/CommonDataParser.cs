/*
 * Builds a CheckPlayerData from a server reply by copying the showData object into a new
 * TopPlayer. Each entry of its combatHeroData array becomes a TopPlayerHero. Each hero's
 * attributes, skills, equipment and active relation ids are read from nested fields. Heroes are
 * appended in array order, which is the order CheckPlayerData's static lookups scan.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommonDataParser {
	
    public static CheckPlayerData parseCheckPlayerData(JSONObject pJson) {

        CheckPlayerData result = new CheckPlayerData();

        result.topPlayer = new TopPlayer();

        // Player summary fields come from showData. The key "level" fills fameLevel and "vipLv"
        // fills VIPLevel.
        JSONObject showData = pJson.GetField("showData", JSONObject.Type.NULL);
        result.topPlayer.nickname = showData.getStr("nickname");
        result.topPlayer.fameLevel = showData.getInt("level");
        result.topPlayer.morale = showData.getInt("morale");
        result.topPlayer.VIPLevel = showData.getInt("vipLv");

        result.topPlayer.heros = new List<TopPlayerHero>();
        JSONObject heroArray = showData.GetField("combatHeroData", JSONObject.Type.NULL);

        foreach (JSONObject lphero in heroArray.list) {

            TopPlayerHero loptopHero = new TopPlayerHero();
            loptopHero.heroID = lphero.getInt("heroId");
            loptopHero.level = lphero.getInt("heroLevel");
            // The server's "position" becomes order, the value getTopPlayerHeroByOrder matches on.
            loptopHero.order = lphero.getInt("position");

            loptopHero.attribute = new HeroAttribute();
            JSONObject herAttr = lphero.GetField("attr", JSONObject.Type.NULL);
            loptopHero.attribute.ap = herAttr.getInt("ap");
            loptopHero.attribute.dp = herAttr.getInt("dp");
            loptopHero.attribute.hp = herAttr.getInt("hp");
            // The mp attribute is read from the key "wl".
            loptopHero.attribute.mp = herAttr.getInt("wl");

            loptopHero.power = lphero.getInt("powerValue");

            loptopHero.skills = new List<TopPlayerSKill>();
            JSONObject heroSkillArray = lphero.GetField("skillData", JSONObject.Type.NULL);
            foreach (JSONObject lpskill in heroSkillArray.list) {

                TopPlayerSKill lptopSkill = new TopPlayerSKill();
                lptopSkill.skillID = lpskill.getInt("skillId");
                lptopSkill.skillLevel = lpskill.getInt("skillGrade");
                lptopSkill.position = lpskill.getInt("pos");

                loptopHero.skills.Add(lptopSkill);
            }

            loptopHero.equipments = new List<TopPlayerEquipment>();
            JSONObject equipmentArray = lphero.GetField("equipData", JSONObject.Type.NULL);
            foreach (JSONObject lpequipment in equipmentArray.list) {
 
                TopPlayerEquipment lptopEquipment = new TopPlayerEquipment();
                lptopEquipment.equipmentID = lpequipment.getInt("equipId");
                lptopEquipment.equipmentLevel = lpequipment.getInt("equipGrade");
                lptopEquipment.refineLevel = lpequipment.getInt("refineLevel");
                // The key is spelled "cosumeSilver" in the reply and fills consumeMoney.
                lptopEquipment.consumeMoney = lpequipment.getInt("cosumeSilver");

                loptopHero.equipments.Add(lptopEquipment);

            }

            loptopHero.activeRelationIDs = new List<long>(); 
            JSONObject relationArray = lphero.GetField("relationIds", JSONObject.Type.NULL);
            foreach (JSONObject lprelation in relationArray.list) {

                // Each relation id is a bare array element read as a long.
                loptopHero.activeRelationIDs.Add(lprelation.getLong());
            }

            result.topPlayer.heros.Add(loptopHero);
        }

        return result;
    }

}
