/*
 * Each player-state handler parses its payload with PlayerDataParser and replaces one GameData
 * field wholesale, so nothing from the previous value survives unless the new payload carries it.
 * The equipment, hero, hero-soul, item, mail, piece and skill lists then get a static sort. That
 * sort sits between the store and callEvent, so any ordering it applies is in place before
 * listeners run.
 */
using UnityEngine;

/// <summary>
/// This contribution data stays separate from contributionRefreshMessage, which
/// ContributionRefreshMessageHandler writes; this code does not merge the two fields.
/// </summary>
public class PlayerContributionDataHandler : BaseHandler
{
    public PlayerContributionDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().playerContributionData = PlayerDataParser.parsePlayerContributionData(recData);
        GameData.singleTon().callEvent(tCmd);
    }
}

/// <summary>
/// This handler replaces the whole playerData object, including the gold that BuyGoodsDataHandler
/// writes into it. A later player payload therefore overrides gold copied from an earlier purchase.
/// </summary>
public class PlayerDataHandler : BaseHandler
{
    public PlayerDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().playerData = PlayerDataParser.parsePlayerData(recData);
        GameData.singleTon().callEvent(tCmd);
    }
}

public class PlayerEquipmentDataHandler : BaseHandler
{
    public PlayerEquipmentDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().playerEquipmentData = PlayerDataParser.parsePlayerEquipmentData(recData);
        // sort takes no argument, so it works on shared state rather than the local recData.
        // Moving it after callEvent would let listeners run before it.
        PlayerEquipmentData.sort();
        GameData.singleTon().callEvent(tCmd);
    }
}

public class PlayerGloryDataHandler : BaseHandler
{
    public PlayerGloryDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().playerGloryData = PlayerDataParser.parsePlayerGloryData(recData);
        GameData.singleTon().callEvent(tCmd);
    }
}

public class PlayerHeroDataHandler : BaseHandler
{
    public PlayerHeroDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().playerHeroData = PlayerDataParser.parsePlayerHeroData(recData);
        PlayerHeroData.sort();
        GameData.singleTon().callEvent(tCmd);
    }
}

public class PlayerHeroSoulDataHandler : BaseHandler
{
    public PlayerHeroSoulDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().playerHeroSoulData = PlayerDataParser.parsePlayerHeroSoulData(recData);
        PlayerHeroSoulData.sort();
        GameData.singleTon().callEvent(tCmd);
    }
}

public class PlayerItemDataHandler : BaseHandler
{
    public PlayerItemDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().playerItemData = PlayerDataParser.parsePlayerItemData(recData);
        PlayerItemData.sort();
        GameData.singleTon().callEvent(tCmd);
    }
}

/// <summary>
/// The mail list is replaced only here. MailGetItemDataHandler and MailNotifyDataHandler write
/// mailGetItemData and mailNotifyData and leave playerMailData as it is.
/// </summary>
public class PlayerMailDataHandler : BaseHandler
{
    public PlayerMailDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().playerMailData = PlayerDataParser.parsePlayerMailData(recData);
        PlayerMailData.sort();
        GameData.singleTon().callEvent(tCmd);
    }
}

/// <summary>
/// There is no sort step here, unlike the list handlers. MantraUpgradeDataHandler does not write
/// this field, so among these handlers only a new payload for this command changes it.
/// </summary>
public class PlayerMantraDataHandler : BaseHandler
{
    public PlayerMantraDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().playerMantraData = PlayerDataParser.parsePlayerMantraData(recData);
        GameData.singleTon().callEvent(tCmd);
    }
}

public class PlayerPieceDataHandler : BaseHandler
{
    public PlayerPieceDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().playerPieceData = PlayerDataParser.parsePlayerPieceData(recData);
        PlayerPieceData.sort();
        GameData.singleTon().callEvent(tCmd);
    }
}

/// <summary>
/// This full replacement discards any edits that SkillRecycleDataHandler and SkillUpdateDataHandler
/// made to playerSkillData through their ref calls.
/// </summary>
public class PlayerSkillDataHandler : BaseHandler
{
    public PlayerSkillDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().playerSkillData = PlayerDataParser.parsePlayerSkillData(recData);
        PlayerSkillData.sort();
        GameData.singleTon().callEvent(tCmd);
    }
}

public class PlayerStageDataHandler : BaseHandler
{
    public PlayerStageDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
		// The command id and raw payload are concatenated with no separator. For example, command
		// 12 with payload {"a":1} logs the handler name followed by 12{"a":1}.
		Debug.LogError("PlayerStageDataHandler"+tCmd+tJsonData);
        GameData.singleTon().playerStageData = PlayerDataParser.parsePlayerStageData(recData);
        GameData.singleTon().callEvent(tCmd);
    }
}

public class PlayerTaskDataHandler : BaseHandler
{
    public PlayerTaskDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().playerTaskData = PlayerDataParser.parsePlayerTaskData(recData);
        GameData.singleTon().callEvent(tCmd);
    }
}
