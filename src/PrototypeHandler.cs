/*
 * Each handler receives one static game table as JSON and parses it with PrototypeParser into its
 * GameData field. It then writes the unparsed text to PlayerPrefs under prototypeKeyPrefix
 * followed by the command id, and only then calls callEvent. The key depends on tCmd rather than
 * on the handler, so one handler invoked with two command ids caches two entries.
 * PrototypeVersionDataHandler is the one handler here that stores without caching. Because the
 * parse runs first, a parser that throws leaves the GameData field and the cached text unchanged,
 * and no event is raised.
 */
using UnityEngine;

/// <summary>
/// Concatenating the integer tCmd to the string prefix produces decimal text. For command 305, the
/// key is the prefix followed by "305".
/// </summary>
public class ArtOfWarPrototypeHandler : BaseHandler
{
    public ArtOfWarPrototypeHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().artOfWarPrototype = PrototypeParser.parseArtOfWarPrototype(recData);
        PlayerPrefs.SetString(PrototypeParser.prototypeKeyPrefix + tCmd, tJsonData);
        GameData.singleTon().callEvent(tCmd);
    }
}

/// <summary>
/// SetString replaces any earlier value at the same key, so only the most recently received table
/// for this command stays cached.
/// </summary>
public class BreachValuePrototypeHandler : BaseHandler
{
    public BreachValuePrototypeHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().breachValuePrototype = PrototypeParser.parseBreachValuePrototype(recData);
        PlayerPrefs.SetString(PrototypeParser.prototypeKeyPrefix + tCmd, tJsonData);
        GameData.singleTon().callEvent(tCmd);
    }
}

/// <summary>
/// The cached value is tJsonData exactly as received, not a re-serialized form of the parsed
/// object, so reading it back yields the same text the parser saw.
/// </summary>
public class ConsumedItemPrototypeHandler : BaseHandler
{
    public ConsumedItemPrototypeHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().consumedItemPrototype = PrototypeParser.parseConsumedItemPrototype(recData);
        PlayerPrefs.SetString(PrototypeParser.prototypeKeyPrefix + tCmd, tJsonData);
        GameData.singleTon().callEvent(tCmd);
    }
}

/// <summary>
/// callEvent runs after both the GameData store and the PlayerPrefs write, so listeners find the
/// table both in memory and in the cache.
/// </summary>
public class CumulationLoginPrototypeHandler : BaseHandler
{
    public CumulationLoginPrototypeHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().cumulationLoginPrototype = PrototypeParser.parseCumulationLoginPrototype(recData);
        PlayerPrefs.SetString(PrototypeParser.prototypeKeyPrefix + tCmd, tJsonData);
        GameData.singleTon().callEvent(tCmd);
    }
}

/// <summary>
/// PlayerPrefs holds writes in memory until PlayerPrefs.Save is called or the application quits
/// normally. If the process ends abruptly, this entry may never reach disk.
/// </summary>
public class EnhanceConsumePrototypeHandler : BaseHandler
{
    public EnhanceConsumePrototypeHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().enhanceConsumePrototype = PrototypeParser.parseEnhanceConsumePrototype(recData);
        PlayerPrefs.SetString(PrototypeParser.prototypeKeyPrefix + tCmd, tJsonData);
        GameData.singleTon().callEvent(tCmd);
    }
}

/// <summary>
/// The GameData field is overwritten, not merged, so entries missing from a new equipment table are
/// gone from memory after this call.
/// </summary>
public class EquipmentPrototypeHandler : BaseHandler
{
    public EquipmentPrototypeHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().equipmentPrototype = PrototypeParser.parseEquipmentPrototype(recData);
        PlayerPrefs.SetString(PrototypeParser.prototypeKeyPrefix + tCmd, tJsonData);
        GameData.singleTon().callEvent(tCmd);
    }
}

/// <summary>
/// recData is local and is dropped after the call. Only the parsed exp table in GameData and the
/// raw string in PlayerPrefs outlive it.
/// </summary>
public class ExpPrototypeHandler : BaseHandler
{
    public ExpPrototypeHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().expPrototype = PrototypeParser.parseExpPrototype(recData);
        PlayerPrefs.SetString(PrototypeParser.prototypeKeyPrefix + tCmd, tJsonData);
        GameData.singleTon().callEvent(tCmd);
    }
}

/// <summary>
/// The parsed table and the cached text both come from the same tJsonData, so after the call the
/// in-memory table and the cache for this command agree.
/// </summary>
public class FunctionConditionPrototypeHandler : BaseHandler
{
    public FunctionConditionPrototypeHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().functionConditionPrototype = PrototypeParser.parseFunctionConditionPrototype(recData);
        PlayerPrefs.SetString(PrototypeParser.prototypeKeyPrefix + tCmd, tJsonData);
        GameData.singleTon().callEvent(tCmd);
    }
}

public class GloryPrototypeHandler : BaseHandler
{
    public GloryPrototypeHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().gloryPrototype = PrototypeParser.parseGloryPrototype(recData);
        PlayerPrefs.SetString(PrototypeParser.prototypeKeyPrefix + tCmd, tJsonData);
        GameData.singleTon().callEvent(tCmd);
    }
}

/// <summary>
/// The hero table is parsed before it is cached. If parseHeroPrototype throws, the cached hero text
/// from an earlier reply stays in place and heroPrototype is not replaced.
/// </summary>
public class HeroPrototypeHandler : BaseHandler
{
    public HeroPrototypeHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().heroPrototype = PrototypeParser.parseHeroPrototype(recData);
        PlayerPrefs.SetString(PrototypeParser.prototypeKeyPrefix + tCmd, tJsonData);
        GameData.singleTon().callEvent(tCmd);
    }
}

public class HeroSoulPrototypeHandler : BaseHandler
{
    public HeroSoulPrototypeHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().heroSoulPrototype = PrototypeParser.parseHeroSoulPrototype(recData);
        PlayerPrefs.SetString(PrototypeParser.prototypeKeyPrefix + tCmd, tJsonData);
        GameData.singleTon().callEvent(tCmd);
    }
}

/// <summary>
/// The order is the same as in every table handler here: parse into itemPrototype, cache the raw
/// text, then call callEvent. Reordering these steps would let listeners run before the cache
/// write.
/// </summary>
public class ItemPrototypeHandler : BaseHandler
{
    public ItemPrototypeHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().itemPrototype = PrototypeParser.parseItemPrototype(recData);
        PlayerPrefs.SetString(PrototypeParser.prototypeKeyPrefix + tCmd, tJsonData);
        GameData.singleTon().callEvent(tCmd);
    }
}

public class MantraPrototypeHandler : BaseHandler
{
    public MantraPrototypeHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().mantraPrototype = PrototypeParser.parseMantraPrototype(recData);
        PlayerPrefs.SetString(PrototypeParser.prototypeKeyPrefix + tCmd, tJsonData);
        GameData.singleTon().callEvent(tCmd);
    }
}

public class PiecePrototypeHandler : BaseHandler
{
    public PiecePrototypeHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().piecePrototype = PrototypeParser.parsePiecePrototype(recData);
        PlayerPrefs.SetString(PrototypeParser.prototypeKeyPrefix + tCmd, tJsonData);
        GameData.singleTon().callEvent(tCmd);
    }
}

public class PrestigePrototypeHandler : BaseHandler
{
    public PrestigePrototypeHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().prestigePrototype = PrototypeParser.parsePrestigePrototype(recData);
        PlayerPrefs.SetString(PrototypeParser.prototypeKeyPrefix + tCmd, tJsonData);
        GameData.singleTon().callEvent(tCmd);
    }
}

/// <summary>
/// Unlike the table handlers, this one makes no PlayerPrefs write, so the code shown here keeps
/// prototypeVersionData only in GameData.
/// </summary>
public class PrototypeVersionDataHandler : BaseHandler
{
    public PrototypeVersionDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().prototypeVersionData = PrototypeParser.parsePrototypeVersionData(recData);
        GameData.singleTon().callEvent(tCmd);
    }
}

/// <summary>
/// The refine exp table is cached under its own command key, separate from the key used by
/// RefineMaterialPrototypeHandler, as long as the two command ids differ.
/// </summary>
public class RefineExpPrototypeHandler : BaseHandler
{
    public RefineExpPrototypeHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().refineExpPrototype = PrototypeParser.parseRefineExpPrototype(recData);
        PlayerPrefs.SetString(PrototypeParser.prototypeKeyPrefix + tCmd, tJsonData);
        GameData.singleTon().callEvent(tCmd);
    }
}

public class RefineMaterialPrototypeHandler : BaseHandler
{
    public RefineMaterialPrototypeHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().refineMaterialPrototype = PrototypeParser.parseRefineMaterialPrototype(recData);
        PlayerPrefs.SetString(PrototypeParser.prototypeKeyPrefix + tCmd, tJsonData);
        GameData.singleTon().callEvent(tCmd);
    }
}

public class RelationshipPrototypeHandler : BaseHandler
{
    public RelationshipPrototypeHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().relationshipPrototype = PrototypeParser.parseRelationshipPrototype(recData);
        PlayerPrefs.SetString(PrototypeParser.prototypeKeyPrefix + tCmd, tJsonData);
        GameData.singleTon().callEvent(tCmd);
    }
}

public class SkillPrototypeHandler : BaseHandler
{
    public SkillPrototypeHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().skillPrototype = PrototypeParser.parseSkillPrototype(recData);
        PlayerPrefs.SetString(PrototypeParser.prototypeKeyPrefix + tCmd, tJsonData);
        GameData.singleTon().callEvent(tCmd);
    }
}

public class StagePrototypeHandler : BaseHandler
{
    public StagePrototypeHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().stagePrototype = PrototypeParser.parseStagePrototype(recData);
        PlayerPrefs.SetString(PrototypeParser.prototypeKeyPrefix + tCmd, tJsonData);
        GameData.singleTon().callEvent(tCmd);
    }
}

/// <summary>
/// The state code table goes through the same three steps. Its cache key comes from tCmd, so a
/// change to this command's id also changes where the text is stored.
/// </summary>
public class StateCodePrototypeHandler : BaseHandler
{
    public StateCodePrototypeHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().stateCodePrototype = PrototypeParser.parseStateCodePrototype(recData);
        PlayerPrefs.SetString(PrototypeParser.prototypeKeyPrefix + tCmd, tJsonData);
        GameData.singleTon().callEvent(tCmd);
    }
}

public class TaskPrototypeHandler : BaseHandler
{
    public TaskPrototypeHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().taskPrototype = PrototypeParser.parseTaskPrototype(recData);
        PlayerPrefs.SetString(PrototypeParser.prototypeKeyPrefix + tCmd, tJsonData);
        GameData.singleTon().callEvent(tCmd);
    }
}

public class TipPrototypeHandler : BaseHandler
{
    public TipPrototypeHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().tipPrototype = PrototypeParser.parseTipPrototype(recData);
        PlayerPrefs.SetString(PrototypeParser.prototypeKeyPrefix + tCmd, tJsonData);
        GameData.singleTon().callEvent(tCmd);
    }
}

/// <summary>
/// treasurePrototype is replaced wholesale by each reply, and the previous cached text at this
/// command's key is overwritten in the same call.
/// </summary>
public class TreasurePrototypeHandler : BaseHandler
{
    public TreasurePrototypeHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().treasurePrototype = PrototypeParser.parseTreasurePrototype(recData);
        PlayerPrefs.SetString(PrototypeParser.prototypeKeyPrefix + tCmd, tJsonData);
        GameData.singleTon().callEvent(tCmd);
    }
}

public class VipPrototypeHandler : BaseHandler
{
    public VipPrototypeHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().vipPrototype = PrototypeParser.parseVipPrototype(recData);
        PlayerPrefs.SetString(PrototypeParser.prototypeKeyPrefix + tCmd, tJsonData);
        GameData.singleTon().callEvent(tCmd);
    }
}
