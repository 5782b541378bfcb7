/// <summary>
/// Parses arena battle detail into GameData.battleStageDetailData and sets isInGame. It raises the
/// battleStageDetailData event rather than tCmd, then sets curStageName to scene_04 and loads that
/// scene.
/// </summary>
public class BattleArenaDetialDataHandler : BaseHandler
{
    public BattleArenaDetialDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData){
        JSONObject jsonObject = new JSONObject();
        jsonObject.ParseJson(tJsonData);

        GameData.singleTon().battleStageDetailData = BattleDataParser.parseBattleArenaDetailData(jsonObject);
        GameData.singleTon().isInGame = true;
        GameData.singleTon().callEvent(CommandName.battleStageDetailData);
        GameData.singleTon().curStageName = "scene_04";
        GameData.singleTon().currentSceneMgr.loadScene(GameData.singleTon().curStageName);

    }
}
