/// <summary>
/// Raises the command's event without reading the JSON payload.
/// </summary>
public class StageResetChallengeDataHandler : BaseHandler
{
	public StageResetChallengeDataHandler () {}

	public override void handleJson(int tCmd,string tJsonData)
	{
        GameData.singleTon().callEvent(tCmd);

	}
}
