/*
 * Sends the three quick-buy commands. Each message holds only its cmd code.
 */
using UnityEngine;

public class FastBuyRequester
{
	
	public static void requestBuyContribution()
    {
        JSONObject json = new JSONObject();
        // Sends code 8888888, a seven-digit value unlike the 8010 and 8011 used by the other two.
        json.AddField("cmd", CommandName.fastBuyContribution);
        GameData.singleTon().sendJSON(json);
    }


    public static void requestBuyEnergy()
    {
        JSONObject json = new JSONObject();
        json.AddField("cmd", CommandName.fastBuyEnergy);
        GameData.singleTon().sendJSON(json);
    }

    public static void requestBuyOrder()
    {
        JSONObject json = new JSONObject();
        json.AddField("cmd", CommandName.fastBuyOrder);
        GameData.singleTon().sendJSON(json);
    }
}
