/// <summary>
/// Parses the reply as sweep-check data, stores it in GameData, then raises the command's event.
/// </summary>
public class StageResetSweepDataHandler : BaseHandler
{
	public StageResetSweepDataHandler () {}

	public override void handleJson(int tCmd,string tJsonData)
	{
        JSONObject result = new JSONObject();
        result.ParseJson(tJsonData);
        GameData.singleTon().stageSweepCheckData = StageDataParser.parseStageSweepCheckData(result);

        GameData.singleTon().callEvent(tCmd);

	}
}
