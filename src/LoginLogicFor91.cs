/*
 * Runs login for one store channel through the NdCP SDK, initialising it with the app id and key
 * below. Finishing init starts the SDK login. The login event reports a result code, and only a
 * result of 1 stores the account id and requests the server list. Certification goes to its own
 * endpoint and sends the session under the key sessionId instead of sessionStr.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class LoginLogicFor91 : LoginLogic
{
	private string appID = "YOUR_APP_ID";
	private string appKey = "YOUR_APP_KEY";

	void OnEnable(){
		Debug.LogWarning("SDK_91------------->");
		NdCP.Instance.U3dNdSetScreenOrientation();
		NdCP.Instance.LoginFinishEvent += OtherLoginEvent;
		NdCP.Instance.InitFinishEvent += InitSDKFinish;
		NdCP.Instance.LogoutCallback += GameData.singleTon().backToLogin;//logout callback 
	}
	
	void OnDisable(){
		NdCP.Instance.LoginFinishEvent -= OtherLoginEvent;
		NdCP.Instance.InitFinishEvent -= InitSDKFinish;
		NdCP.Instance.LogoutCallback -= GameData.singleTon().backToLogin;
	}
	
	public override void startLogin(ServerUI pServerUI){
		Debugger.print("Start login from 91");
		base.startLogin(pServerUI);
		serverUI.httpHandler.initURLsFromFile();
		serverUI.inputPart.SetActive(false);
		serverUI.serverPart.SetActive(true);
		// The two fields above are passed to the SDK as its init id and key.
		NdCP.Instance.Init(appID, appKey);
	}
	
	public override void startEnterWithServerOK(){
		PopViewManager.showWaiting(true);
		requestCertification();
	}
	
	public override void startEnterWithServerNotOK(){
		// A missing SDK login is retried. Otherwise a wait error is shown while the server list is
		// pending.
		if (!NdCP.Instance.IsLogined()){
			NdCP.Instance.Login();
		}else{
			PopViewManager.showError(true, Localization.instance.Get("Login_WaitForServerList"), false, false);
		}
	}
	
	public override void requestCertification()
	{
		Dictionary<string,string> sendArgs = new Dictionary<string, string> ();
		sendArgs["action"] = "Android91";
		sendArgs["method"] = "loginin";
		sendArgs["digitalId"] = GameData.singleTon().username;
		sendArgs["serverId"] = GameData.singleTon().serverID.ToString();
		sendArgs["sessionId"] =NdCP.Instance.SessionID.ToString();
		sendArgs["logintype"] = GameData.singleTon()._logintype;

		Debugger.print("sessionID is set");
		sendArgs["channel"] = GameData.singleTon().gameChannel.ToString();

		serverUI.httpHandler.requestCertification(GameData.singleTon().username, GameData.singleTon().serverID,"/AuthServer/Android91.do?" ,sendArgs);
	}
	
	
	private void InitSDKFinish(Hashtable message)
	{
		Debugger.print("91 init finish!!!!!!!!");
		NdCP.Instance.Login();
	}
	
	private void OtherLoginEvent(Hashtable message)
	{
		// result must be present as a numeric string, or the cast or int.Parse throws. A value of
		// 1 means success, and any other number is treated as a failure that only logs.
		bool success = (int.Parse((string)message["result"]) == 1);
		if (success)
		{
			GameData.singleTon().username=	NdCP.Instance.AcccountId.ToString();
			Debugger.print("91 login succeed !!! get server list!");
			serverUI.httpHandler.requestList(GameData.singleTon().username);
		}
		else
		{
			Debugger.print("91 login failed !!! cancel login!!!");
		}
	}
}
