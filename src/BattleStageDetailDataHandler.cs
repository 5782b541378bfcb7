/// <summary>
/// Parses stage battle detail into GameData.battleStageDetailData, sets isInGame and raises the
/// event for tCmd. It then takes the scene name from StagePrototype.getCurStageName(), stores it in
/// curStageName and loads that scene.
/// </summary>
public class BattleStageDetailDataHandler : BaseHandler
{
    public BattleStageDetailDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData){
        JSONObject jsonObject = new JSONObject();
        jsonObject.ParseJson(tJsonData);

        GameData.singleTon().battleStageDetailData = BattleDataParser.parseBattleStageDetailData(jsonObject);
        GameData.singleTon().isInGame = true;
        GameData.singleTon().callEvent(tCmd);
        GameData.singleTon().curStageName = StagePrototype.getCurStageName();
        GameData.singleTon().currentSceneMgr.loadScene(GameData.singleTon().curStageName);
    }
}
