/// <summary>
/// Ignores the payload and only raises the event for tCmd.
/// </summary>
public class UpdateArrangeHeroDataHandler : BaseHandler {

	public UpdateArrangeHeroDataHandler () : base () {
	}

	public override void handleJson (int tCmd , string tJsonData ) {

		GameData.singleTon().callEvent (tCmd);
	}
}
