/// <summary>
/// Parses the all-star stage reward JSON into GameData, then raises the event for the command, so
/// listeners read data that is already stored.
/// </summary>
public class StageAllStarRewardDataHandler : BaseHandler
{
	public StageAllStarRewardDataHandler () {}

	public override void handleJson(int tCmd,string tJsonData)
	{
        JSONObject result = new JSONObject();
        result.ParseJson(tJsonData);
        GameData.singleTon().stageAllStarRewardData = StageDataParser.parseStageAllStarRewardData(result);

        GameData.singleTon().callEvent(tCmd);
	}
}
