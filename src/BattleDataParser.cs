/*
 * Turns server JSON battle replies into battle model objects. The stage, arena, fight-through and
 * boss entry points each build a BattleStageDetailData. They parse heroes and enemies through
 * parseBattleCharacter and rounds through parseBattleRound. All but the boss variant also parse
 * the result through parseBattleResult. Rounds go down into actions and sufferers, or into a
 * final-round summary. Two flags choose which fields are read: a victory flag taken from "iswin"
 * == 1 gates level and experience fields, and a multi-attacker flag, passed as true only by the
 * boss entry point, changes how action attackers are read.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleDataParser
{
    /// <summary>
    /// 战斗角色数据解析
    /// </summary>
    /// <param name="pJson"></param>
    /// <returns></returns>
    public static BattleCharacter parseBattleCharacter(JSONObject pJson)
    {
        // Builds one fighter from a hero or enemy entry, then parses its nested "buffs" array
        // element by element through parseCharacterBuff.
        BattleCharacter battleCharacter = new BattleCharacter();

        battleCharacter.characterID = pJson.getLong("id");
        battleCharacter.heroID = pJson.getInt("heroId");
        battleCharacter.modelID = pJson.getInt("modelId");
        battleCharacter.name = pJson.getStr("name");
        battleCharacter.iconName = pJson.getStr("icon");
        battleCharacter.level = pJson.getInt("level");

        battleCharacter.totalHP = pJson.getInt("totalHp");
        battleCharacter.currentHP = pJson.getInt("curHp");

        battleCharacter.order = pJson.getInt("order");

        JSONObject buffsJson = pJson.GetField("buffs");
        // The list is created with the array's count as capacity, so adding every buff never grows
        // it; an empty array gives an empty list.
        battleCharacter.buffs = new List<CharacterBuff>(buffsJson.list.Count);
        foreach (JSONObject buffJson in buffsJson.list)
        {
            battleCharacter.buffs.Add(BattleDataParser.parseCharacterBuff(buffJson));
        }

        return battleCharacter;
    }

    /// <summary>
    /// 战斗角色buff数据解析
    /// </summary>
    /// <param name="pJson"></param>
    /// <returns></returns>
    public static CharacterBuff parseCharacterBuff(JSONObject pJson)
    {
        // Reads a single buff entry; the owner is identified by "scId" rather than "id", so the
        // key differs from the character entry.
        CharacterBuff characterBuff = new CharacterBuff();

        characterBuff.characterID = pJson.getLong("scId");
        characterBuff.index = pJson.getInt("index");
        characterBuff.skillID = pJson.getInt("skillId");

		Debug.LogError("parseCharacterBuff>>>>>>>>"+pJson.print());
        return characterBuff;
    }

    /// <summary>
    /// Reads a per-character outcome. Level fields are read only when pIsVictory is true, so on a
    /// loss oldLevel and newLevel keep their default of zero.
    /// </summary>
    public static CharacterResult parseCharacterResult(JSONObject pJson, bool pIsVictory)
    {
        CharacterResult characterResult = new CharacterResult();
        characterResult.characterID = pJson.getLong("id");
        // Kept as the raw integer from the reply, not converted to bool, so callers compare it
        // themselves.
        characterResult.isDead = pJson.getInt("dead");
        if (pIsVictory)
        {
            characterResult.oldLevel = pJson.getInt("oldLv");
            characterResult.newLevel = pJson.getInt("curLv");
        }

        return characterResult;
    }


    /// <summary>
    /// Parses one round. "flag" selects the layout: 0 means ordinary turns with hero order, enemy
    /// order and actions, 1 means a final duel summary. Any other value leaves the lists and duel
    /// unset. pIsMultiAttacker is passed unchanged to every action in the round.
    /// </summary>
    public static BattleRound parseBattleRound(JSONObject pJson, bool pIsMultiAttacker = false)
    {
        BattleRound battleRound = new BattleRound();
        battleRound.roundNumber = pJson.getInt("round");
        battleRound.roundFlag = pJson.getInt("flag");

        // Only this branch fills heroOrders, enemyOrders and actions; for a duel round these stay
        // null, so consumers must check roundFlag before reading them.
        if (battleRound.roundFlag == 0)
        {

            //get hero order
            JSONObject heroOrders = pJson.GetField("heros");
            // Each order list is presized to its array length and keeps the array's order, which
            // is not sorted by the "order" value.
            battleRound.heroOrders = new List<CharacterOrder>(heroOrders.list.Count);
            foreach (JSONObject heroOrder in heroOrders.list)
            {
                battleRound.heroOrders.Add(BattleDataParser.parseCharacterOrder(heroOrder));
            }

            //get enemy order
            JSONObject enemyOrders = pJson.GetField("enemys");
            battleRound.enemyOrders = new List<CharacterOrder>(enemyOrders.list.Count);
            foreach (JSONObject enemyOrder in enemyOrders.list)
            {
                battleRound.enemyOrders.Add(BattleDataParser.parseCharacterOrder(enemyOrder));
            }

            //get battle actions
            JSONObject battleActions = pJson.GetField("actions");
            battleRound.actions = new List<BattleAction>(battleActions.list.Count);
            foreach (JSONObject battleAction in battleActions.list)
            {
                // The same attacker mode applies to every action of the round; a mismatch with the
                // reply's keys would read the wrong attacker field.
                battleRound.actions.Add(BattleDataParser.parseBattleAction(battleAction, pIsMultiAttacker));
            }
        }
        else if (battleRound.roundFlag == 1)
        {
            // A duel round reads its summary from the same round object, not from a nested field.
            battleRound.duel = parseFinalRound(pJson);
        }

        return battleRound;
    }

    /// <summary>
    /// Reads the closing duel totals for both sides and the IDs of every unit that died, in array
    /// order.
    /// </summary>
    public static FinalRound parseFinalRound(JSONObject pJson)
    {
        FinalRound finalRound = new FinalRound();
        finalRound.heroTotalHP = (int)pJson.getInt("herosHp");
        finalRound.heroTotalMP = (int)pJson.getInt("herosWuLi");
        finalRound.enemyTotalHP = (int)pJson.getInt("enemysHp");
        finalRound.enemyTotalMP = (int)pJson.getInt("enemysWuLi");

        JSONObject deadIDs = pJson.GetField("diedIds");
        // The array length equals the reply's count, so an empty "diedIds" gives a zero-length
        // array rather than null.
        finalRound.deadIDs = new long[deadIDs.list.Count];
        for(int i=0;i<deadIDs.list.Count;i++)
        {
            JSONObject id = (JSONObject)deadIDs.list[i];
            // Each element is a bare number, so the getter is called without a key.
            finalRound.deadIDs[i] = id.getLong();
        }

        return finalRound;
    }

    /// <summary>
    /// 战斗结果数据
    /// </summary>
    /// <param name="pJson"></param>
    /// <returns></returns>
	public static BattleResult parseBattleResult(JSONObject pJson, bool pIsVictory, bool pHasReward = true)
    {
        // Fields are filled in groups: reward values only when pHasReward, victory values only
        // when pIsVictory, and per-character results always.
        BattleResult battleResult = new BattleResult();

        // Every caller in this class relies on the default of true, so rewards are read for stage,
        // arena and fight-through results.
        if (pHasReward)
        {
            battleResult.prestige = pJson.getInt("prestige");
            battleResult.gold = pJson.getInt("silver");
            battleResult.contribution = pJson.getInt("jungong");
        }

        // On a loss exp, starLevel and isFirstAllStar stay at their defaults of zero and false.
        if (pIsVictory)
        {
            battleResult.exp = pJson.getInt("exp");
            battleResult.starLevel = pJson.getInt("starLv");
            // Only a value of exactly 1 counts as true; 0 or any other number gives false.
            battleResult.isFirstAllStar = pJson.getInt("perfectPass") == 1 ? true : false;
        }

        //get hero results
        JSONObject heroResults = pJson.GetField("heros");
		// Hero results take the battle's victory flag, so hero level changes are read only on a
		// win.
		battleResult.heros = new List<CharacterResult>(heroResults.list.Count);
        foreach (JSONObject heroResult in heroResults.list)
        {
            battleResult.heros.Add(BattleDataParser.parseCharacterResult(heroResult, pIsVictory));
        }

        //get enemy results
        JSONObject enemyResults = pJson.GetField("enemys");
		battleResult.enemys = new List<CharacterResult>(enemyResults.list.Count);
        foreach (JSONObject enemyResult in enemyResults.list)
        {
			// Enemy results are always parsed with false, so their level fields are never read
			// even on a win.
			battleResult.enemys.Add(BattleDataParser.parseCharacterResult(enemyResult, false));
        }

        return battleResult;
    }

    /// <summary>
    /// 战斗角色行动顺序数据解析
    /// </summary>
    /// <param name="pJson"></param>
    /// <returns></returns>
    public static CharacterOrder parseCharacterOrder(JSONObject pJson)
    {
        // Pairs a character ID with its turn order for one round.
        CharacterOrder characterOrder = new CharacterOrder();
        characterOrder.characterID = pJson.getLong("id");
        characterOrder.order = pJson.getInt("order");

        return characterOrder;
    }

    /// <summary>
    /// 战斗回合动作解析
    /// </summary>
    /// <param name="pJson"></param>
    /// <returns></returns>
    public static BattleAction parseBattleAction(JSONObject pJson, bool pIsMultiAttacker)
    {
        // Reads one action. In multi-attacker mode it fills attackerIDs from the "attackIds" array
        // and leaves attackerID at zero. Otherwise it fills attackerID from "attackId" and leaves
        // attackerIDs null. Target, skill and the per-unit hurt list are read in both modes.
        BattleAction battleAction = new BattleAction();
        if (pIsMultiAttacker)
        {
            JSONObject attackerIDsJson = pJson.GetField("attackIds");
            battleAction.attackerIDs = new long[attackerIDsJson.list.Count];
            for (int i = 0; i < attackerIDsJson.list.Count; i++)
            {
                // Each array element is a bare number read without a key.
                battleAction.attackerIDs[i] = ((JSONObject)attackerIDsJson.list[i]).getLong();
            }
        }
        else
        {
            battleAction.attackerID = pJson.getLong("attackId");
        }

        // suffererID is the action's main target; the full set of affected units is in sufferers
        // below.
        battleAction.suffererID = pJson.getLong("targetId");
        battleAction.skillID = pJson.getInt("skillId");
		Debug.LogError("parseBattleAction>>>>>>>>"+pJson.print());
        //get sufferers
        JSONObject sufferers = pJson.GetField("hurts");
        // Each "hurts" entry becomes one BattleSufferer in reply order.
        battleAction.sufferers = new List<BattleSufferer>(sufferers.list.Count);
        foreach (JSONObject sufferer in sufferers.list)
        {
            battleAction.sufferers.Add(BattleDataParser.parseBattleSufferer(sufferer));
        }

        return battleAction;
    }

    /// <summary>
    /// 承受伤害的单位
    /// </summary>
    /// <param name="pJson"></param>
    /// <returns></returns>
    public static BattleSufferer parseBattleSufferer(JSONObject pJson)
    {
        // Damage is read into hurtPoint; the death, critical, hit and defense flags stay as raw
        // integers, matching how isVictory and isDead are stored elsewhere.
        BattleSufferer battleSufferer = new BattleSufferer();
        battleSufferer.suffererID = pJson.getLong("hurtId");
        battleSufferer.hurtPoint = (int)pJson.getInt("hurt");
        battleSufferer.isDead = pJson.getInt("die");
        battleSufferer.isCritical = pJson.getInt("baoji");
        battleSufferer.isHit = pJson.getInt("jizhong");
        battleSufferer.isDefense = pJson.getInt("gedang");

        return battleSufferer;
    }

    /// <summary>
    /// Parses a stage battle: scalar fields, then heroes, enemies and rounds in single-attacker
    /// mode, then the "result" object. The result is parsed with victory taken as isVictory == 1,
    /// and reward fields are always read.
    /// </summary>
    public static BattleStageDetailData parseBattleStageDetailData(JSONObject pJson)
    {
        Debugger.print("start parsing battleStageDetail:" + pJson);
        BattleStageDetailData battleStageDetailData = new BattleStageDetailData();

        battleStageDetailData.mapID = pJson.getInt("mapId");
        battleStageDetailData.startConversation = pJson.getStr("startTalk");
        battleStageDetailData.endConversation = pJson.getStr("endTalk");
        battleStageDetailData.isVictory = pJson.getInt("iswin");
        battleStageDetailData.heroMorale = pJson.getInt("heroMorale");
        battleStageDetailData.enemyMorale = pJson.getInt("enemyMorale");
        battleStageDetailData.heroName = pJson.getStr("heroName");
        battleStageDetailData.enemyName = pJson.getStr("enemyName");
        // firstChance keeps the raw "initiative" integer.
        battleStageDetailData.firstChance = pJson.getInt("initiative");

        //get heroes
        JSONObject heros = pJson.GetField("heros");
        battleStageDetailData.heros = new List<BattleCharacter>(heros.list.Count);
        foreach (JSONObject hero in heros.list)
        {
            battleStageDetailData.heros.Add(BattleDataParser.parseBattleCharacter(hero));
        }

        //get enemys
        JSONObject enemys = pJson.GetField("enemys");
        battleStageDetailData.enemys = new List<BattleCharacter>(enemys.list.Count);
        foreach (JSONObject enemy in enemys.list)
        {
            battleStageDetailData.enemys.Add(BattleDataParser.parseBattleCharacter(enemy));
        }

        //get battle rounds
        JSONObject rounds = pJson.GetField("rounds");
        battleStageDetailData.rounds = new List<BattleRound>(rounds.list.Count);
        foreach (JSONObject round in rounds.list)
        {
            // Stage rounds are always parsed in single-attacker mode, so each action has one
            // attackerID.
            battleStageDetailData.rounds.Add(BattleDataParser.parseBattleRound(round, false));
        }

        //get battle result
        battleStageDetailData.result = BattleDataParser.parseBattleResult(pJson.GetField("result"), battleStageDetailData.isVictory == 1 ? true : false);

        Debugger.print("end parsing battleStageDetail");
        return battleStageDetailData;
    }

    /// <summary>
    /// Parses an arena battle into the same BattleStageDetailData shape as a stage battle. It
    /// differs only in setting both conversation strings to empty instead of reading them, so
    /// screens that show talk text get nothing to display.
    /// </summary>
    public static BattleStageDetailData parseBattleArenaDetailData(JSONObject pJson)
    {
        Debugger.print("start parsing battleArenaDetail:" + pJson);
        BattleStageDetailData battleStageDetailData = new BattleStageDetailData();

        battleStageDetailData.mapID = pJson.getInt("mapId");
        // Set explicitly to empty, so consumers get an empty string rather than null.
        battleStageDetailData.startConversation = string.Empty;
        battleStageDetailData.endConversation = string.Empty;
        battleStageDetailData.isVictory = pJson.getInt("iswin");
        battleStageDetailData.heroMorale = pJson.getInt("heroMorale");
        battleStageDetailData.enemyMorale = pJson.getInt("enemyMorale");
        battleStageDetailData.heroName = pJson.getStr("heroName");
        battleStageDetailData.enemyName = pJson.getStr("enemyName");
        battleStageDetailData.firstChance = pJson.getInt("initiative");

        //get heroes
        JSONObject heros = pJson.GetField("heros");
        battleStageDetailData.heros = new List<BattleCharacter>(heros.list.Count);
        foreach (JSONObject hero in heros.list)
        {
            battleStageDetailData.heros.Add(BattleDataParser.parseBattleCharacter(hero));
        }

        //get enemys
        JSONObject enemys = pJson.GetField("enemys");
        battleStageDetailData.enemys = new List<BattleCharacter>(enemys.list.Count);
        foreach (JSONObject enemy in enemys.list)
        {
            battleStageDetailData.enemys.Add(BattleDataParser.parseBattleCharacter(enemy));
        }

        //get battle rounds
        JSONObject rounds = pJson.GetField("rounds");
        battleStageDetailData.rounds = new List<BattleRound>(rounds.list.Count);
        foreach (JSONObject round in rounds.list)
        {
            battleStageDetailData.rounds.Add(BattleDataParser.parseBattleRound(round, false));
        }

        //get battle result
        battleStageDetailData.result = BattleDataParser.parseBattleResult(pJson.GetField("result"), battleStageDetailData.isVictory == 1 ? true : false);

        Debugger.print("end parsing battleArenaDetail");
        return battleStageDetailData;
    }

    /// <summary>
    /// Reads a success flag and tip text. "succeed" must be exactly 1 to count as success.
    /// </summary>
    public static BattlePlayerData parseBattlePlayerData(JSONObject pJson)
    {
        BattlePlayerData data = new BattlePlayerData();
        data.succeed = pJson.getInt("succeed") == 1 ? true : false;
        data.tip = pJson.getStr("tips");
        return data;
    }

    /// <summary>
    /// Same layout as parseBattlePlayerData, but produces a BattleNPCData.
    /// </summary>
    public static BattleNPCData parseBattleNPCData(JSONObject pJson)
    {
        BattleNPCData data = new BattleNPCData();
        data.succeed = pJson.getInt("succeed") == 1 ? true : false;
        data.tip = pJson.getStr("tips");
        return data;
    }

    /// <summary>
    /// Field for field the same as the arena parser: conversations empty, single-attacker rounds,
    /// result parsed with rewards.
    /// </summary>
    public static BattleStageDetailData parseBattleFightThroughDetialData(JSONObject pJson)
    {
        Debugger.print("start parsing battleFightThroughDetial:" + pJson);
        BattleStageDetailData battleStageDetailData = new BattleStageDetailData();

        battleStageDetailData.mapID = pJson.getInt("mapId");
        battleStageDetailData.startConversation = string.Empty;
        battleStageDetailData.endConversation = string.Empty;
        battleStageDetailData.isVictory = pJson.getInt("iswin");
        battleStageDetailData.heroMorale = pJson.getInt("heroMorale");
        battleStageDetailData.enemyMorale = pJson.getInt("enemyMorale");
        battleStageDetailData.heroName = pJson.getStr("heroName");
        battleStageDetailData.enemyName = pJson.getStr("enemyName");
        battleStageDetailData.firstChance = pJson.getInt("initiative");

        //get heroes
        JSONObject heros = pJson.GetField("heros");
        battleStageDetailData.heros = new List<BattleCharacter>(heros.list.Count);
        foreach (JSONObject hero in heros.list)
        {
            battleStageDetailData.heros.Add(BattleDataParser.parseBattleCharacter(hero));
        }

        //get enemys
        JSONObject enemys = pJson.GetField("enemys");
        battleStageDetailData.enemys = new List<BattleCharacter>(enemys.list.Count);
        foreach (JSONObject enemy in enemys.list)
        {
            battleStageDetailData.enemys.Add(BattleDataParser.parseBattleCharacter(enemy));
        }

        //get battle rounds
        JSONObject rounds = pJson.GetField("rounds");
        battleStageDetailData.rounds = new List<BattleRound>(rounds.list.Count);
        foreach (JSONObject round in rounds.list)
        {
            battleStageDetailData.rounds.Add(BattleDataParser.parseBattleRound(round, false));
        }

        //get battle result
        battleStageDetailData.result = BattleDataParser.parseBattleResult(pJson.GetField("result"), battleStageDetailData.isVictory == 1 ? true : false);

        Debugger.print("end parsing battleFightThroughDetial");
        return battleStageDetailData;
    }

    /// <summary>
    /// Boss battles fill only isVictory, heroes, enemies and rounds. mapID, morale, names,
    /// firstChance, conversations and result are left at their defaults, so boss screens must not
    /// read result.
    /// </summary>
    public static BattleStageDetailData parseBattleBossDetailData(JSONObject pJson)
    {
        Debugger.print("start parsing battleFightThroughDetial:" + pJson);
        BattleStageDetailData battleStageDetailData = new BattleStageDetailData();

        battleStageDetailData.isVictory = pJson.getInt("iswin");

        //get heroes
        JSONObject heros = pJson.GetField("heros");
        battleStageDetailData.heros = new List<BattleCharacter>(heros.list.Count);
        foreach (JSONObject hero in heros.list)
        {
            battleStageDetailData.heros.Add(BattleDataParser.parseBattleCharacter(hero));
        }

        //get enemys
        JSONObject enemys = pJson.GetField("enemys");
        battleStageDetailData.enemys = new List<BattleCharacter>(enemys.list.Count);
        foreach (JSONObject enemy in enemys.list)
        {
            battleStageDetailData.enemys.Add(BattleDataParser.parseBattleCharacter(enemy));
        }

        //get battle rounds
        JSONObject rounds = pJson.GetField("rounds");
        battleStageDetailData.rounds = new List<BattleRound>(rounds.list.Count);
        foreach (JSONObject round in rounds.list)
        {
            // Boss rounds are the only ones parsed in multi-attacker mode, so their actions carry
            // attackerIDs and not attackerID.
            battleStageDetailData.rounds.Add(BattleDataParser.parseBattleRound(round, true));
        }

        Debugger.print("end parsing battleBossDetial");
        return battleStageDetailData;
    }

}
