/// <summary>
/// Raises the command's event without reading the JSON payload.
/// </summary>
public class StageTakeRewardDataHandler : BaseHandler
{
	public StageTakeRewardDataHandler () {}

	public override void handleJson(int tCmd,string tJsonData)
	{
        GameData.singleTon().callEvent(tCmd);

    }
}
