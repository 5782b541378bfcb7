/*
 * Pushed messages for contribution, energy and obtained items are parsed with MessageDataParser
 * into GameData fields before callEvent runs. Obtained items are then routed by GameData flags:
 * they are only stored, queued into battleRewards, or shown at once.
 */
using UnityEngine;

public class ContributionRefreshMessageHandler : BaseHandler
{
    public ContributionRefreshMessageHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().contributionRefreshMessage = MessageDataParser.parseContributionRefreshMessage(recData);
        GameData.singleTon().callEvent(tCmd);
    }
}

public class EnergyRefreshMessageHandler : BaseHandler
{
    public EnergyRefreshMessageHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().energyRefreshMessage = MessageDataParser.parseEnergyRefreshMessage(recData);
        GameData.singleTon().callEvent(tCmd);
    }
}

public class ObtainItemMessageHandler : BaseHandler
{
    public ObtainItemMessageHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().obtainItemMessage = MessageDataParser.parseObtainItemMessage(recData, "getItemData");
		
        // Reward-taking and sign-in take precedence over the other flags. If either is set, the
        // message is only stored, even when a battle flag is also true.
        if (GameData.singleTon().isTakingReward || GameData.singleTon().isSignIn) {
        } else if (GameData.singleTon().isInGame || GameData.singleTon().isFightingThrough || GameData.singleTon().isTreasureRob || GameData.singleTon().isSweeping || GameData.singleTon().isShooting) {
            // In any of these five states, each message is appended to battleRewards instead of
            // being shown, so a run that receives several messages collects one entry per message.
            GameData.singleTon().battleRewards.Add(GameData.singleTon().obtainItemMessage);
        } else {
			// Outside those states, the waiting indicator is hidden first, and then the popup is
			// shown with null as its second argument.
			PopViewManager.showWaiting(false);
			ObtainItemMessage.showObtainItem(GameData.singleTon().obtainItemMessage, null);
		}
        
        GameData.singleTon().callEvent(tCmd);
    }
}
