/// <summary>
/// Parses the same JSON twice, as the sweep result and as updated sweep-check data, and stores both
/// in GameData before raising the command's event.
/// </summary>
public class StageSweepExecuteDataHandler : BaseHandler
{
	public StageSweepExecuteDataHandler () {}

	public override void handleJson(int tCmd,string tJsonData)
	{
        JSONObject result = new JSONObject();
        result.ParseJson(tJsonData);
        GameData.singleTon().stageSweepExecuteData = StageDataParser.parseStageSweepExecuteData(result);

        GameData.singleTon().stageSweepCheckData = StageDataParser.parseStageSweepCheckData(result);
        GameData.singleTon().callEvent(tCmd);
	}
}
