/*
 * Turns server JSON replies into the client's player data objects, with one static method per
 * record type. Each list parser (stages, heroes, souls, equipment, skills, pieces, items, mails,
 * tasks) fetches one named array field, passes every element to the matching single-record parser
 * and keeps the results in server order. The single-record parsers copy named JSON keys into
 * fields whose names often differ from the keys, for example "silver" into money. Hero list
 * parsing and glory parsing also read prototype tables through GameData.singleTon(), so those
 * tables must be loaded before these methods run.
 */
using System;
using System.Collections.Generic;

public class PlayerDataParser
{
	public PlayerDataParser ()
	{
	}
	
	/// <summary>
	/// Copies the top-level player record. Server keys differ from the field names: "prestige"
	/// fills currentExp, "curJl" and "maxJl" fill the order pair, and "curTl" and "maxTl" fill the
	/// energy pair.
	/// </summary>
	public static PlayerData parsePlayerData(JSONObject pJson)
	{
		PlayerData data = new PlayerData ();

		data.playerID = pJson.getLong("playerId");
		data.playerName = pJson.getStr("name");
		data.playerLevel = pJson.getInt("lv");
		data.vipLevel = pJson.getInt("vipLv");
		data.currentExp = pJson.getInt("prestige");
		data.morale = pJson.getInt("morale");
		data.gold = pJson.getInt("gold");
		data.money = pJson.getInt("silver");
		data.currentOrder = pJson.getInt("curJl");
		data.currentEnergy = pJson.getInt("curTl");

		data.skillSpoint = pJson.getInt("skillPoint");

		data.bossToken = pJson.getInt("beastToken");
         
		data.challengeTime = pJson.getInt("arenaCount");

		data.maxOrder = pJson.getInt("maxJl");
		data.maxEnergy = pJson.getInt("maxTl");
		// The flag is true only when the server sends exactly 1; 0 or any other number reads as
		// false.
		data.hasFirstCharged = pJson.getInt("firstCharge") == 1;
		data.lastRefreshTime = pJson.getLong("lastRecover");
		
		return data;
	}
	
	/// <summary>
	/// Reads the contribution amount from "jungong" and the recoverTime stamp as a long.
	/// </summary>
	public  static PlayerContributionData parsePlayerContributionData(JSONObject pJson)
	{
		PlayerContributionData data = new PlayerContributionData();
		
		data.currentContribution = pJson.getInt("jungong");
		data.recoverTime = pJson.getLong("recoverTime");
		
		return data;
	}
	
	public static PlayerStage parsePlayerStage(JSONObject pJson)
	{
		PlayerStage data = new PlayerStage();

		data.stageID = pJson.getInt("stageId");
		data.starLevel = pJson.getInt("starCount");
		data.chanllengeCount = pJson.getInt("clgCount");
		
		return data;
	}
	
	/// <summary>
	/// Builds the stage progress list from the "progressList" array, sizing the list to the array's
	/// count up front.
	/// </summary>
	public static PlayerStageData parsePlayerStageData(JSONObject pJson)
	{
		PlayerStageData data = new PlayerStageData ();

		JSONObject array =  pJson.GetField("progressList");
        data.playerStages = new List<PlayerStage> (array.list.Count);
        foreach (JSONObject stage in array.list)
		{
			data.playerStages.Add(parsePlayerStage(stage));
		}
		
		return data;
	}
	
	/// <summary>
	/// Reads one hero record. "pkid" fills heroIndex, a long, while "heroId" fills heroID; other
	/// code in this document looks heroes up by either one.
	/// </summary>
	public static PlayerHero parsePlayerHero(JSONObject pJson)
	{
		PlayerHero data = new PlayerHero ();

		data.heroIndex = pJson.getLong("pkid");
		data.heroID = pJson.getInt("heroId");
		data.heroLevel = pJson.getInt("grade");
		data.reincarnateLevel = pJson.getInt("reincarnLevel");

		data.exp = pJson.getInt("exp");

		data.totalExp = pJson.getInt("expSum");

		data.state = pJson.getInt("state");
		data.potential = pJson.getInt("potential");

		data.isTraining = pJson.getInt("isTraining");

		data.breachCount = pJson.getInt("breakThroughCount");

		// Training numbers are read only when isTraining equals 1. For any other value,
		// trainAttribute keeps whatever the new PlayerHero holds and the "heroTraining" object is
		// never read.
		if (data.isTraining == 1)
		{
			data.trainAttribute = new TrainAttribute();

            JSONObject json = pJson.GetField("heroTraining");

			data.trainAttribute.apChanged = json.getInt("ap");
			data.trainAttribute.dpChanged = json.getInt("dp");
			data.trainAttribute.hpChanged = json.getInt("hp");
			// The server key "wl" is stored as mpChanged here, and as mp in the base attributes
			// below.
			data.trainAttribute.mpChanged = json.getInt("wl");
			data.trainAttribute.potentialConsume = json.getInt("potentialCosume");
		}
		
		// Base attributes are read unconditionally, so every hero record must carry an "attr"
		// object.
		data.baseAttribute = new HeroAttribute ();

        JSONObject jsonObject = pJson.GetField("attr");

		
		data.baseAttribute.ap = jsonObject.getInt("ap");
		data.baseAttribute.dp = jsonObject.getInt("dp");
		data.baseAttribute.hp = jsonObject.getInt("hp");
		data.baseAttribute.mp = jsonObject.getInt("wl");
		
		return data;
	}
	
	/// <summary>
	/// Parses each hero in "heros" and then sets its display name from the hero prototype. For a
	/// prototype name "X" with reincarnateLevel 2 the result is "X+2"; a level of 0 or below leaves
	/// the bare name.
	/// </summary>
	public static PlayerHeroData parsePlayerHeroData(JSONObject pJson)
	{
		PlayerHeroData data = new PlayerHeroData ();
        JSONObject array = pJson.GetField("heros");
		data.playerHeroes = new List<PlayerHero> (array.list.Count);
        foreach (JSONObject hero in array.list)
		{
			PlayerHero playerHero = PlayerDataParser.parsePlayerHero(hero);
			
			string finalName;
            // The name lookup uses GameData's hero prototype table, so every heroID in the reply
            // has to resolve there.
            HeroData heroData = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype, playerHero.heroID);
			finalName = heroData.heroName;
			playerHero.heroFinalName = playerHero.reincarnateLevel > 0 ? finalName + "+" + playerHero.reincarnateLevel : finalName;
			
			data.playerHeroes.Add(playerHero);
		}
		
		return data;
	}
	
	public static PlayerHeroSoul parsePlayerHeroSoul(JSONObject pJson)
	{
		PlayerHeroSoul data = new PlayerHeroSoul ();

		data.heroIndex = pJson.getLong("pkid");
		data.heroID = pJson.getInt("heroId");
		data.soulCount = pJson.getInt("soulCount");

		return data;
	}
	
	/// <summary>
	/// Hero souls come from "heroSoulData". Unlike most lists here, this one starts at default
	/// capacity instead of the array's count.
	/// </summary>
	public static PlayerHeroSoulData parsePlayerHeroSoulData(JSONObject pJson)
	{
		PlayerHeroSoulData data = new PlayerHeroSoulData ();

		data.playerHeroSouls = new List<PlayerHeroSoul> ();

        JSONObject array = pJson.GetField("heroSoulData");

        foreach (JSONObject heroSoul in array.list)
		{
			data.playerHeroSouls.Add(PlayerDataParser.parsePlayerHeroSoul(heroSoul));
		}
		
		return data;
	}
	
	/// <summary>
	/// "id" fills equipmentIndex, which the PlayerEquipmentData helpers match on. "equipId" is the
	/// prototype ID, and "cosumeSilver" fills consumeMoney.
	/// </summary>
	public static PlayerEquipment parsePlayerEquipment(JSONObject pJson)
	{
		PlayerEquipment data = new PlayerEquipment ();

		data.equipmentIndex = pJson.getLong("id");
		data.equipmentID = pJson.getInt("equipId");
		data.heroID = pJson.getInt("heroId");
		data.consumeMoney = pJson.getInt("cosumeSilver");
		data.equipmentLevel = pJson.getInt("grade");
		data.refineLevel = pJson.getInt("refineLevel");
		data.refineValue = pJson.getInt("refineValue");

		return data;
	}
	
	public static PlayerEquipmentData parsePlayerEquipmentData(JSONObject pJson)
	{
		PlayerEquipmentData data = new PlayerEquipmentData ();

        JSONObject array = pJson.GetField("equips");
		data.playerEquipments = new List<PlayerEquipment> (array.list.Count);
        foreach(JSONObject equip in array.list)
        {
            data.playerEquipments.Add(PlayerDataParser.parsePlayerEquipment(equip));
        }
		
		return data;
	}

	/// <summary>
	/// "isInnate" is kept as a raw int in isTalent, and "position" goes into order.
	/// </summary>
	public static PlayerSkill parsePlayerSkill(JSONObject pJson)
	{
		PlayerSkill data = new PlayerSkill ();

		data.skillIndex = pJson.getLong("id");
		data.skillID = pJson.getInt("skillId");
		data.heroID = pJson.getInt("heroId");
		data.skillLevel = pJson.getInt("grade");
		data.isTalent = pJson.getInt("isInnate");
		data.order = pJson.getInt("position");

		return data;
	}
	
	public static PlayerSkillData parsePlayerSkillData(JSONObject pJson)
	{
		PlayerSkillData data = new PlayerSkillData ();

        JSONObject array = pJson.GetField("skills");
        data.playerSkills = new List<PlayerSkill> (array.list.Count);
        foreach (JSONObject skill in array.list)
		{
			data.playerSkills.Add(PlayerDataParser.parsePlayerSkill(skill));
		}

		return data;
	}

	/// <summary>
	/// Copies the eight counts "param1" through "param8" into piece1Number through piece8Number,
	/// and "skillCount" into skillOwnCount.
	/// </summary>
	public static PlayerPiece parsePlayerPiece(JSONObject pJson) 
	{
		PlayerPiece data = new PlayerPiece ();

		data.skillID = pJson.getInt("skillId");
		data.piece1Number = pJson.getInt("param1");
		data.piece2Number = pJson.getInt("param2");
		data.piece3Number = pJson.getInt("param3");
		data.piece4Number = pJson.getInt("param4");
		data.piece5Number = pJson.getInt("param5");
		data.piece6Number = pJson.getInt("param6");
		data.piece7Number = pJson.getInt("param7");
		data.piece8Number = pJson.getInt("param8");
		data.skillOwnCount = pJson.getInt("skillCount");
		return data;
	}
	
	public static PlayerPieceData parsePlayerPieceData(JSONObject pJson)
	{
		PlayerPieceData data = new PlayerPieceData ();

		data.playerPieces = new List<PlayerPiece> ();

        JSONObject array = pJson.GetField("debrisList");

        foreach (JSONObject piece in array.list)	
		{
			data.playerPieces.Add(PlayerDataParser.parsePlayerPiece(piece));
		}
		
		return data;
	}
	
	/// <summary>
	/// prototypeID is read only for items whose type is 10; for every other type it keeps the
	/// default value of a new PlayerItem.
	/// </summary>
	public static PlayerItem parsePlayerItem(JSONObject pJson)
	{
		PlayerItem data = new PlayerItem ();

		data.itemIndex = pJson.getLong("pkid");
		data.itemID = pJson.getInt("itemId");

		data.order = pJson.getInt("order");
		data.count = pJson.getInt("count");
		data.itemName = pJson.getStr("name");
		data.description = pJson.getStr("des");
		
		data.type = pJson.getInt("type");
		data.iconName = pJson.getStr("icon");
		
		if(data.type == 10)
		{
			data.prototypeID = pJson.getInt("proId");
		}

		return data;
	}
	
	public static PlayerItemData parsePlayerItemData(JSONObject pJson)
	{
		PlayerItemData data = new PlayerItemData ();

        data.items = new List<PlayerItem>();
        JSONObject array = pJson.GetField("packageData");

        foreach (JSONObject item in array.list)
		{
			data.items.Add(PlayerDataParser.parsePlayerItem(item));
		}
		
		return data;
	}
	
	/// <summary>
	/// hasItem and hasTaken are true only for the value 1. sendTime and itemList are kept as the
	/// raw strings the server sent.
	/// </summary>
	public static PlayerMail parsePlayerMail(JSONObject pJson)
	{
		PlayerMail data = new PlayerMail ();

		data.mailID = pJson.getLong("mailId");
		data.mailType = pJson.getInt("mailType");
		data.functionType = pJson.getInt("funcType");
		data.title = pJson.getStr("title");
		data.content = pJson.getStr("content");
		data.hasItem = pJson.getInt("hasItem") == 1 ? true : false;
		data.hasTaken = pJson.getInt("obtainItem") == 1 ? true : false;
		data.receiveTime = pJson.getStr("sendTime");
		data.itemList = pJson.getStr("itemList");
		
		return data;
	}
	
	/// <summary>
	/// Walks "mailDatas" by index using the JSONObject indexer instead of foreach; the mails keep
	/// the order they were sent in.
	/// </summary>
	public static PlayerMailData parsePlayerMailData(JSONObject pJson)
	{
		PlayerMailData data = new PlayerMailData ();

		data.playerMails = new List<PlayerMail> ();
        JSONObject array = pJson.GetField("mailDatas");
		
		for (int i = 0; i < array.list.Count; i++)
		{
            JSONObject mail = array[i];
			data.playerMails.Add(PlayerDataParser.parsePlayerMail(mail));
		}
		
		return data;
	}
	
	public static PlayerMantraData parsePlayerMantraData(JSONObject pJson)
	{
		PlayerMantraData data = new PlayerMantraData();
		
		data.mantraLevel = pJson.getInt("level");
		data.currentExp = pJson.getInt("exp");
		
		return data;
	}
	
	/// <summary>
	/// Builds one glory entry per show type. Earned glories from "gloryInfoData" are grouped by
	/// their prototype's showType, and the highest-level glory in each group is kept as active.
	/// Every show type with nothing earned gets an inactive entry at its base level.
	/// </summary>
	public static PlayerGloryData parsePlayerGloryData(JSONObject pJson)
	{
		PlayerGloryData data = new PlayerGloryData();

		// Maps each showType to the earned glories whose prototypes carry it, so the highest level
		// can be picked per show type below.
		Dictionary<int, List<PlayerGlory>> dic = new Dictionary<int, List<PlayerGlory>> ();

		data.playerGlories = new List<PlayerGlory>();
        JSONObject array = pJson.GetField("gloryInfoData");
        foreach (JSONObject glorydata in array.list)
		{
			PlayerGlory playerGlory = new PlayerGlory();
			playerGlory.active = true;
			playerGlory.gloryID = glorydata.getInt("gloryId");
			playerGlory.updateTime = glorydata.getLong("updateTime");
			
			GloryData gdata = GloryPrototype.getGloryDataByID(playerGlory.gloryID);
			if(!dic.ContainsKey(gdata.showType))
			{
				dic[gdata.showType] = new List<PlayerGlory>();
			}
			dic[gdata.showType].Add(playerGlory);
		}
		
		Debugger.print("activity show type count :: "+array.list.Count);
		foreach(int i in dic.Keys)
		{
			// An entry replaces temp only when its prototype level is strictly higher than temp's.
			// Among equal top levels, the earliest entry in the array is kept.
			PlayerGlory temp = new PlayerGlory();
			foreach(PlayerGlory everyshowtypeplayerglory in dic[i])
			{
				GloryData gd1 = GloryPrototype.getGloryDataByID(temp.gloryID);
				GloryData gd2 = GloryPrototype.getGloryDataByID(everyshowtypeplayerglory.gloryID);
				if(gd2.level > gd1.level)
				{
				temp = everyshowtypeplayerglory;
				}
			}
			data.playerGlories.Add(temp);
		}
		
		// The keys of the glory prototype dictionary are used as show types here. Each key missing
		// from dic gets an inactive glory at that show type's base level, with updateTime 0, added
		// after all the active entries.
		foreach(int i in GameData.singleTon().gloryPrototype.gloryDic.Keys)
		{
			bool isExitId = false;
			foreach(int j in dic.Keys)
			{
				if(i==j)
				{
					isExitId = true;
					break;
				}
			}
			if(!isExitId)
			{
				GloryData gd = GloryPrototype.getGloryDataByShowTypeAndLevel(i,GloryPrototype.getBaseLevelOfShowType(i));
				PlayerGlory playerGlory = new PlayerGlory();
				playerGlory.active = false;
				playerGlory.gloryID = gd.gloryID;
				playerGlory.updateTime = 0;
				data.playerGlories.Add(playerGlory);
			}

		}
		Debugger.print("player glory count ::" + data.playerGlories.Count);
		return data;
	}
	
	/// <summary>
	/// "state" and "taskType" are cast straight to the TaskState and TaskType enums without range
	/// checks. "param" fills currentCount and "taskParam" fills requiredCount.
	/// </summary>
	public static PlayerTask parsePlayerTask(JSONObject pJson)
	{
		PlayerTask data = new PlayerTask ();

		
		data.taskState = (TaskState)pJson.getInt("state");
		data.taskID = pJson.getInt("taskId");
		
		data.taskType = (TaskType) pJson.getInt("taskType");
		data.currentCount = pJson.getInt("param");
		data.requiredCount = pJson.getInt("taskParam");
		// Rewards are parsed by MessageDataParser from the "rewards" key of this same task object.
		data.rewards = MessageDataParser.parseObtainItemMessage(pJson, "rewards");
		
		return data;
	}
	
	/// <summary>
	/// Reads three arrays in turn. "completeds" and "receiveds" hold bare integer task IDs read
	/// with getInt(); "taskDataList" holds full task records.
	/// </summary>
	public static PlayerTaskData parsePlayerTaskData(JSONObject pJson)
	{
		PlayerTaskData data = new PlayerTaskData();

		data.completeTaskIDs = new List<int> ();

        JSONObject array = pJson.GetField("completeds");
        foreach (JSONObject completedTaskId in array.list)
		{
			data.completeTaskIDs.Add(completedTaskId.getInt());
		}
		
		data.takenTaskIDs = new List<int>();
        array = pJson.GetField("receiveds");
        foreach (JSONObject take in array.list)
		{
			data.takenTaskIDs.Add(take.getInt());
		}
		
		data.tasks = new List<PlayerTask>();
        array = pJson.GetField("taskDataList");
        foreach (JSONObject task in array.list)
		{
			data.tasks.Add(PlayerDataParser.parsePlayerTask(task));
		}
		
		return data;
	}
}
