/*
 * Each handler parses a server JSON payload with HeroDataParser and stores the result in its own
 * field on the GameData singleton. Only after that store does it call callEvent with the command
 * id, so code reached from that call reads the new value.
 */
using UnityEngine;

public class HeroReincarnateExcuteDataHandler : BaseHandler
{
    public HeroReincarnateExcuteDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        // This logs at error level using recData.print(), which is the parsed object's printed
        // form rather than the raw tJsonData string. The log is written before the parsed result
        // replaces heroReincarnateExcuteData.
        Debug.LogError("HeroReincarnateExcuteDataHandler>>>>>>>>>cmd"+tCmd+"   "+recData.print());
        GameData.singleTon().heroReincarnateExcuteData = HeroDataParser.parseHeroReincarnateExcuteData(recData);
        GameData.singleTon().callEvent(tCmd);
    }
}

public class HeroTrainProcessDataHandler : BaseHandler
{
    public HeroTrainProcessDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().heroTrainProcessData = HeroDataParser.parseHeroTrainProcessData(recData);
        GameData.singleTon().callEvent(tCmd);
    }
}

public class HeroTrainResultDataHandler : BaseHandler
{
    public HeroTrainResultDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().heroTrainResultData = HeroDataParser.parseHeroTrainResultData(recData);
        GameData.singleTon().callEvent(tCmd);
    }
}
