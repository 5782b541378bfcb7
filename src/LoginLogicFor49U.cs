/*
 * Runs login for one store channel through the NdCP SDK. Enabling the component hooks the SDK's
 * init, login and logout events. startLogin loads URLs, switches ServerUI to its server part and
 * initialises the SDK, whose init event starts the login. A successful SDK login stores the
 * account id as username and requests the server list. startEnterWithServerOK then posts
 * certification with that username, the server id and the SDK session.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoginLogicFor49U: LoginLogic
{
	void OnEnable(){
		Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForUCSDK OnEnable");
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
		Debugger.print("Start login from TongBuTui");
		Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForUCSDK uI:enterGame:startLogin");
		base.startLogin(pServerUI);
		serverUI.httpHandler.initURLsFromFile();
		serverUI.inputPart.SetActive(false);
		// SDK login starts from InitSDKFinish or from startEnterWithServerNotOK.
		serverUI.serverPart.SetActive(true);
		NdCP.Instance.Init("0",string.Empty);
	}
	

	
	public override void startEnterWithServerOK(){
		Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForUCSDK startEnterWithServerOK>>>>>>>>>>>>>");
		PopViewManager.showWaiting(true);
		requestCertification();
	}
	
	public override void startEnterWithServerNotOK(){
		// The SDK login is retried when the player is not logged in. Otherwise the server list is
		// still pending, and the player is told to wait.
		if (!NdCP.Instance.IsLogined()){
			Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForUCSDK startEnterWithServerNotOK>>>>>>>>>>>>>");
			NdCP.Instance.Login();
		}else{
			PopViewManager.showError(true, Localization.instance.Get("Login_WaitForServerList"), false, false);
		}
	}
	
	public override void requestCertification(){
		Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForUCSDK  requestCertification");
		Dictionary<string,string> sendArgs = new Dictionary<string, string> ();
		sendArgs["action"] = "inner";
		sendArgs["method"] = "loginin";
		sendArgs["digitalId"] = GameData.singleTon().username;
		sendArgs["serverId"] = GameData.singleTon().serverID.ToString();
		// The session id comes from the SDK, and the username is the account id stored by
		// OtherLoginEvent.
		sendArgs["sessionStr"] =NdCP.Instance.SessionID.ToString();
		sendArgs["logintype"] = GameData.singleTon()._logintype;
		sendArgs["channel"] = GameData.singleTon().gameChannel.ToString();
		
		serverUI.httpHandler.requestCertification(GameData.singleTon().username, GameData.singleTon().serverID,"/AuthServer/inner.do?" ,sendArgs);
	}
	
	
	private void InitSDKFinish(Hashtable message){
	Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForUCSDK  InitSDKFinish begin login>>>>");
		NdCP.Instance.Login();
	}
	
	private void OtherLoginEvent(Hashtable message){
		if (!NdCP.Instance.IsLogined())
		{
			return;
		}
		Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>begin OtherLoginEvent  login success  ");
		GameData.singleTon().username=	NdCP.Instance.AcccountId.ToString();
		serverUI.httpHandler.requestList(GameData.singleTon().username);
	}
}
