/*
 * Turns server replies about heroes into plain data objects. Each parse method reads named fields
 * from a JSONObject into one of the holder classes declared here, and nested lists or attribute
 * blocks come from sub-objects fetched with GetField. Several keys differ from the fields they
 * fill, such as "wl" into mp, "grade" into a level and "pkid" into a hero index. The parsers do no
 * validation and store whatever getInt or getLong returns for each key.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Built by parseHeroAddData: the hero's id, level, experience and order, plus the equipment and
/// skills attached to it.
/// </summary>
public class HeroAddData
{
	public int heroID;
	public int heroLevel;
	public int exp;
	public int order;
	public List<PlayerEquipment> equipments;
	public List<PlayerSkill> skills;
}

/// <summary>
/// Carries the same equipment and skill lists as HeroAddData but only the hero id; it is filled by
/// parseHeroChangeData.
/// </summary>
public class HeroChangeData
{
	public int heroID;
	public List<PlayerEquipment> equipments;
	public List<PlayerSkill> skills;
}

/// <summary>
/// Filled by parseHeroTrainProcessData from "heroId", "potential" and the "attr" sub-object.
/// </summary>
public class HeroTrainProcessData
{
	public int heroID;
	public int availabelPotential;
	public HeroAttribute newAttribute;
}

/// <summary>
/// Filled by parseHeroTrainResultData. contributionConsume comes from "militaryExploitCosume", and
/// trainAttribute comes from the "heroTraining" sub-object.
/// </summary>
public class HeroTrainResultData
{
	public int heroID;
	public int contributionConsume;
	public int goldConsume;
	public TrainAttribute trainAttribute;
}

/// <summary>
/// Holds two ImpartAttribute snapshots read from "oldAttr" and "newAttr". Each includes level and
/// potential besides the four combat values.
/// </summary>
public class HeroImpartProcessData
{
	public int sourceHeroID;
	public int targetHeroID;
	public ImpartAttribute oldAttribute;
	public ImpartAttribute newAttribute;
}

public class HeroImpartResultData
{
	public int normalLevel;
	public int normalExp;
	public int advancedLevel;
	public int advancedExp;
}

public class HeroRecruitExcuteData
{
	public int type;
	public int heroID;
	public int count;
}

/// <summary>
/// Recruit state for three tiers. Only the low tier's free count is read from the reply; the medium
/// and high free counts are derived in parseHeroRecruitStateData from their cooldowns. The TimeCD
/// fields are longs read with getLong.
/// </summary>
public class HeroRecruitStateData
{
	public int lowFreeCount;
	public int lowNeedGold;
	public long lowTimeCD;

	public int mediumFirst;
	public int mediumFreeCount;
	public int mediumNeedGold;
	public long mediumTimeCD;

	public int highFirst;
	public int highFreeCount;
	public int highNeedGold;
	public long highTimeCD;
}

public class HeroComposeData
{
	public int heroID;
	public int soulCount;
	public HeroAttribute heroAttribute;
}

public class HeroBreachData
{
	public int heroID;
	public int soulCount;
	public int potential;
	public int breachCount;
}

/// <summary>
/// Empty holder with no fields.
/// </summary>
public class HeroDecomposeData
{
	
}

/// <summary>
/// heroIndex is a long read from "pkid", unlike the int heroID used by the other holders;
/// HeroReincarnateExcuteData does the same.
/// </summary>
public class HeroReincarnateCheckData
{
	public long heroIndex;
	public HeroAttribute oldAttribute;
	public HeroAttribute newAttribute;
}

public class HeroReincarnateExcuteData
{
	public long heroIndex;
	public int heroReincarnateLevel;
	public HeroAttribute currentAttribute;
}
public class HeroDataParser
{
	/// <summary>
	/// Reads ap, dp, hp and the "wl" key into mp. Only the two reincarnate parsers call this; the
	/// train and compose parsers read the same four keys inline.
	/// </summary>
	public static HeroAttribute parseHeroAttribute(JSONObject pJson)
	{
		HeroAttribute attribute = new HeroAttribute();
		attribute.ap = pJson.getInt("ap");
		attribute.dp = pJson.getInt("dp");
		attribute.hp = pJson.getInt("hp");
		attribute.mp = pJson.getInt("wl");
		return attribute;
	}
	
	/// <summary>
	/// Reads the scalar fields, then builds the "equips" and "skills" lists with their capacity
	/// preset to the JSON list size. Each equipment keeps its long "id" as equipmentIndex and each
	/// skill keeps its long "id" as skillIndex. isTalent stays the raw int from "isInnate", and
	/// order comes from "position".
	/// </summary>
	public static HeroAddData parseHeroAddData(JSONObject pJson)
	{
		HeroAddData addData = new HeroAddData();
		addData.heroID = pJson.getInt("heroId");
		addData.heroLevel = pJson.getInt("grade");
		addData.exp = pJson.getInt("exp");
		addData.order = pJson.getInt("order");
		// The second argument is the fallback type passed to GetField; the next lines read .list
		// from the result directly.
		JSONObject equipments = pJson.GetField("equips",JSONObject.Type.NULL);
		addData.equipments = new List<PlayerEquipment>(equipments.list.Count);
		foreach(JSONObject equipmentJson in equipments.list)
		{
			PlayerEquipment equipment = new PlayerEquipment();
			equipment.equipmentIndex = equipmentJson.getLong("id");
			equipment.equipmentID = equipmentJson.getInt("equipId");
			equipment.heroID = equipmentJson.getInt("heroId");
			equipment.equipmentLevel = equipmentJson.getInt("grade");
			equipment.refineLevel = equipmentJson.getInt("refineLevel");
			equipment.refineValue = equipmentJson.getInt("refineValue");
			addData.equipments.Add(equipment);
		}
		JSONObject skills = pJson.GetField("skills",JSONObject.Type.NULL);
		addData.skills = new List<PlayerSkill>(skills.list.Count);
		foreach(JSONObject skillJson in skills.list)
		{
			PlayerSkill skill = new PlayerSkill();
			skill.skillIndex = skillJson.getLong("id");
			skill.skillID = skillJson.getInt("skillId");
			skill.heroID = skillJson.getInt("heroId");
			skill.skillLevel = skillJson.getInt("grade");
			skill.isTalent = skillJson.getInt("isInnate");
			skill.order = skillJson.getInt("position");
			addData.skills.Add(skill);
		}
		return addData;
	}
	
	/// <summary>
	/// Repeats the equipment and skill parsing of parseHeroAddData line for line, so a change to
	/// either key set has to be made in both places.
	/// </summary>
	public static HeroChangeData parseHeroChangeData(JSONObject pJson)
	{
		HeroChangeData changeData = new HeroChangeData();
		changeData.heroID = pJson.getInt("heroId");
		JSONObject equipments = pJson.GetField("equips",JSONObject.Type.NULL);
		changeData.equipments = new List<PlayerEquipment>(equipments.list.Count);
		foreach(JSONObject equipmentJson in equipments.list)
		{
			PlayerEquipment equipment = new PlayerEquipment();
			equipment.equipmentIndex = equipmentJson.getLong("id");
			equipment.equipmentID = equipmentJson.getInt("equipId");
			equipment.heroID = equipmentJson.getInt("heroId");
			equipment.equipmentLevel = equipmentJson.getInt("grade");
			equipment.refineLevel = equipmentJson.getInt("refineLevel");
			equipment.refineValue = equipmentJson.getInt("refineValue");
			changeData.equipments.Add(equipment);
		}
		JSONObject skills = pJson.GetField("skills",JSONObject.Type.NULL);
		changeData.skills = new List<PlayerSkill>(skills.list.Count);
		foreach(JSONObject skillJson in skills.list)
		{
			PlayerSkill skill = new PlayerSkill();
			skill.skillIndex = skillJson.getLong("id");
			skill.skillID = skillJson.getInt("skillId");
			skill.heroID = skillJson.getInt("heroId");
			skill.skillLevel = skillJson.getInt("grade");
			skill.isTalent = skillJson.getInt("isInnate");
			skill.order = skillJson.getInt("position");
			changeData.skills.Add(skill);
		}
		return changeData;
	}
	
	/// <summary>
	/// The hero id and "potential" are read at the top level; the new attribute values come from
	/// the "attr" sub-object.
	/// </summary>
	public static HeroTrainProcessData parseHeroTrainProcessData(JSONObject pJson)
	{
		HeroTrainProcessData result = new HeroTrainProcessData();
		result.heroID = pJson.getInt("heroId");
		result.availabelPotential = pJson.getInt("potential");
		result.newAttribute = new HeroAttribute();
		JSONObject attribute = pJson.GetField("attr",JSONObject.Type.NULL);
		result.newAttribute.ap = attribute.getInt("ap");
		result.newAttribute.dp = attribute.getInt("dp");
		result.newAttribute.hp = attribute.getInt("hp");
		result.newAttribute.mp = attribute.getInt("wl");
		return result;
	}
	
	/// <summary>
	/// The two costs are read at the top level. The potential cost and the four attribute changes
	/// are read from the "heroTraining" sub-object.
	/// </summary>
	public static HeroTrainResultData parseHeroTrainResultData(JSONObject pJson)
	{
		HeroTrainResultData result = new HeroTrainResultData();
		result.heroID = pJson.getInt("heroId");
		result.contributionConsume = pJson.getInt("militaryExploitCosume");
		result.goldConsume = pJson.getInt("goldCosume");
		result.trainAttribute = new TrainAttribute();
		JSONObject attribute = pJson.GetField("heroTraining",JSONObject.Type.NULL);
		result.trainAttribute.potentialConsume = attribute.getInt("potentialCosume");
		result.trainAttribute.apChanged = attribute.getInt("ap");
		result.trainAttribute.dpChanged = attribute.getInt("dp");
		result.trainAttribute.hpChanged = attribute.getInt("hp");
		result.trainAttribute.mpChanged = attribute.getInt("wl");
		return result;
	}
	
	/// <summary>
	/// The old and new blocks are read with identical key sets: hp, wl, ap and dp, plus "level" and
	/// "potential".
	/// </summary>
	public static HeroImpartProcessData parseHeroImpartProcessData(JSONObject pJson)
	{
		HeroImpartProcessData result = new HeroImpartProcessData();
		result.sourceHeroID = pJson.getInt("srcHeroId");
		result.targetHeroID = pJson.getInt("tarHeroId");
		
		result.oldAttribute = new ImpartAttribute();
		JSONObject oldAttribute = pJson.GetField("oldAttr",JSONObject.Type.NULL);
		result.oldAttribute.hp = oldAttribute.getInt("hp");
		result.oldAttribute.mp = oldAttribute.getInt("wl");
		result.oldAttribute.ap = oldAttribute.getInt("ap");
		result.oldAttribute.dp = oldAttribute.getInt("dp");
		result.oldAttribute.level = oldAttribute.getInt("level");
		result.oldAttribute.availablePotential = oldAttribute.getInt("potential");
		
		result.newAttribute = new ImpartAttribute();
		JSONObject newAttribute = pJson.GetField("newAttr",JSONObject.Type.NULL);
		result.newAttribute.hp = newAttribute.getInt("hp");
		result.newAttribute.mp = newAttribute.getInt("wl");
		result.newAttribute.ap = newAttribute.getInt("ap");
		result.newAttribute.dp = newAttribute.getInt("dp");
		result.newAttribute.level = newAttribute.getInt("level");
		result.newAttribute.availablePotential = newAttribute.getInt("potential");
		return result;
	}
	
	
	public static HeroImpartResultData parseHeroImaprtResultData(JSONObject pJson)
	{
		HeroImpartResultData heroImpartResultData = new HeroImpartResultData();
		heroImpartResultData.normalLevel = pJson.getInt("normalLevel");
		heroImpartResultData.normalExp = pJson.getInt("normalExp");
		heroImpartResultData.advancedLevel = pJson.getInt("advancedLevel");
		heroImpartResultData.advancedExp = pJson.getInt("advancedExp");
		return heroImpartResultData;
	}
	
	/// <summary>
	/// mediumFreeCount and highFreeCount are not read from the reply. Each is 1 when its remaining
	/// time is zero or negative and 0 otherwise, so a "middleRemainingTime" of 3600 gives
	/// mediumFreeCount 0 and a value of 0 gives 1. The low tier takes its count directly from
	/// "lowRemainingCount".
	/// </summary>
	public static HeroRecruitStateData parseHeroRecruitStateData(JSONObject pJson)
	{
		HeroRecruitStateData stateData = new HeroRecruitStateData();
		stateData.lowFreeCount = pJson.getInt("lowRemainingCount");
		stateData.lowNeedGold = pJson.getInt("lowNeedGold");
		stateData.lowTimeCD = pJson.getLong("lowRemainingTime");
		
		stateData.mediumFirst = pJson.getInt("middleFirst");
		stateData.mediumNeedGold = pJson.getInt("middleNeedGold");
		stateData.mediumTimeCD = pJson.getLong("middleRemainingTime");
		stateData.mediumFreeCount = stateData.mediumTimeCD > 0 ? 0 : 1;
		
		stateData.highFirst = pJson.getInt("highFirst");
		stateData.highNeedGold = pJson.getInt("highNeedGold");
		stateData.highTimeCD = pJson.getLong("highRemainingTime");
		stateData.highFreeCount = stateData.highTimeCD > 0 ? 0 : 1;
		return stateData;
	}
	
	/// <summary>
	/// count is read only when type is 1; for any other type it keeps the default of 0.
	/// </summary>
	public static HeroRecruitExcuteData parseHeroRecruitExcuteData(JSONObject pJson)
	{
		HeroRecruitExcuteData excuteData = new HeroRecruitExcuteData();
		excuteData.type = pJson.getInt("type");
		excuteData.heroID = pJson.getInt("heroId");
		if(excuteData.type == 1)
		{
			excuteData.count = pJson.getInt("count");
		}
		return excuteData;
	}
	
	/// <summary>
	/// Reads the same four attribute keys from "attr" as the train process parser, with "soulCount"
	/// added at the top level.
	/// </summary>
	public static HeroComposeData parseHeroComposeData(JSONObject pJson)
	{
		HeroComposeData composeData = new HeroComposeData();
		composeData.heroID = pJson.getInt("heroId");
		composeData.soulCount = pJson.getInt("soulCount");
		composeData.heroAttribute = new HeroAttribute();
		JSONObject attribute = pJson.GetField("attr",JSONObject.Type.NULL);
		composeData.heroAttribute.hp = attribute.getInt("hp");
		composeData.heroAttribute.mp = attribute.getInt("wl");
		composeData.heroAttribute.ap = attribute.getInt("ap");
		composeData.heroAttribute.dp = attribute.getInt("dp");
		return composeData;
	}
	
	/// <summary>
	/// All four values are top-level ints; breachCount comes from "breakThroughCount".
	/// </summary>
	public static HeroBreachData parseHeroBreachData(JSONObject pJson)
	{
		HeroBreachData breachData = new HeroBreachData();
		breachData.heroID = pJson.getInt("heroId");
		breachData.soulCount = pJson.getInt("soulCount");
		breachData.potential = pJson.getInt("potential");
		breachData.breachCount = pJson.getInt("breakThroughCount");
		return breachData;
	}

	/// <summary>
	/// Both snapshots go through parseHeroAttribute, so they share its "wl"-to-mp mapping.
	/// </summary>
	public static HeroReincarnateCheckData parseHeroReincarnateCheckData(JSONObject pJson)
	{
		HeroReincarnateCheckData data = new HeroReincarnateCheckData();
		data.heroIndex = pJson.getLong("pkid");
		data.oldAttribute = parseHeroAttribute(pJson.GetField("oldAttr",JSONObject.Type.NULL));
		data.newAttribute = parseHeroAttribute(pJson.GetField("newAttr",JSONObject.Type.NULL));
		return data;
	}

	/// <summary>
	/// Reads the long "pkid", the int "reincarnLevel" and the current attributes from "attr".
	/// </summary>
	public static HeroReincarnateExcuteData parseHeroReincarnateExcuteData(JSONObject pJson)
	{
		HeroReincarnateExcuteData data = new HeroReincarnateExcuteData();
		data.heroIndex = pJson.getLong("pkid");
		data.heroReincarnateLevel = pJson.getInt("reincarnLevel");
		data.currentAttribute = parseHeroAttribute(pJson.GetField("attr",JSONObject.Type.NULL));
		return data;
	}
}
