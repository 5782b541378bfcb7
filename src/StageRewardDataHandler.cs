/// <summary>
/// Parses the stage reward JSON into GameData first, then raises the command's event.
/// </summary>
public class StageRewardDataHandler : BaseHandler
{
	public StageRewardDataHandler () {}

	public override void handleJson(int tCmd,string tJsonData)
	{
        JSONObject result = new JSONObject();
        result.ParseJson(tJsonData);
        GameData.singleTon().stageRewardData = StageDataParser.parseStageRewardData(result);

        GameData.singleTon().callEvent(tCmd);

	}
}
