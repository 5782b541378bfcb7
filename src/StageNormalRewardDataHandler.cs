/// <summary>
/// Parses the normal stage reward JSON into GameData before raising the command's event for
/// listeners.
/// </summary>
public class StageNormalRewardDataHandler : BaseHandler
{
	public StageNormalRewardDataHandler () {}

	public override void handleJson(int tCmd,string tJsonData)
	{
        JSONObject result = new JSONObject();
        result.ParseJson(tJsonData);
        GameData.singleTon().stageNormalRewardData = StageDataParser.parseStageNormalRewardData(result);

        GameData.singleTon().callEvent(tCmd);
    }
}
