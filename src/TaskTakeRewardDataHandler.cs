/// <summary>
/// Parses the take-reward reply into shared game data, then raises the event for the incoming
/// command.
/// </summary>
public class TaskTakeRewardDataHandler : BaseHandler {

	public TaskTakeRewardDataHandler () : base () {
	}

	public override void handleJson (int tCmd, string tJsonData ) {
		JSONObject json = new JSONObject ();
		json.ParseJson (tJsonData);
		GameData.singleTon().taskTakeRewardData = TaskDataParser.parseTaskTakeRewardData (json);

		GameData.singleTon ().callEvent (tCmd);
	}
}
