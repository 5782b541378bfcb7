/*
 * Builds small JSON command messages and hands each one to GameData.singleTon().sendJSON. The
 * commands cover login, heartbeat, entering the game, viewing another player's lineup, feedback
 * and CDKEY redemption. Every message carries its CommandName code under "cmd" plus the request's
 * own fields.
 */
using UnityEngine;

public class CommonDataRequester {
	
	public static void requestLoginData() {

        JSONObject json = new JSONObject();
        json.AddField("cmd", CommandName.loginData);
        // Channel and server id are sent as strings through ToString, whereas playerId in
        // requestCheckPlayerData goes out as a long number.
        json.AddField("channel", GameData.singleTon().gameChannel.ToString());
        // The username is sent under the key "digitalId".
        json.AddField("digitalId", GameData.singleTon().username);
        json.AddField("serverId", GameData.singleTon().serverID.ToString());
        GameData.singleTon().sendJSON(json);
    }

    public static void requestHeartBeatData() {
        
        JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
        json.AddField("cmd", CommandName.heartBeatData);
        GameData.singleTon().sendJSON(json);

	}

	/// <summary>
	/// Sends the channel again, as login does, under the comeInGame code 3002.
	/// </summary>
	public static void requestComeInGame() {

        JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
        json.AddField("cmd", CommandName.comeInGame);
        json.AddField("channel", GameData.singleTon().gameChannel.ToString());
        GameData.singleTon().sendJSON(json);
    }

    public static void requestCheckPlayerData(long pPlayerID) {

        JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
        json.AddField("cmd", CommandName.checkPlayerData);
        json.AddField("playerId", pPlayerID);
        GameData.singleTon().sendJSON(json);
    }

    public static void requestFeedBackData(string pContent) {

        JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
        json.AddField("cmd", CommandName.feedBackData);
        json.AddField("content", pContent);
        GameData.singleTon().sendJSON(json);

    }


    public static void requestCDKeyData(string pKeyCode) {

        JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
        json.AddField("cmd", CommandName.cdKeyData);
        json.AddField("code", pKeyCode);
        GameData.singleTon().sendJSON(json);

    }
}
