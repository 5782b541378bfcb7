/*
 * Runs login for one store channel through the NdCP SDK. Enabling the component hooks the SDK's
 * init, login and logout events. startLogin switches ServerUI to its server part and initialises
 * the SDK, and finishing init starts the SDK login. A successful login stores the account id as
 * username, requests the server list and shows the SDK floating window. startEnterWithServerOK
 * then sends certification with that username, the server id and the SDK session.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoginLogicFor360: LoginLogic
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
		// URLs are loaded before Init, so they are in place by the time a successful login calls
		// requestList.
		serverUI.httpHandler.initURLsFromFile();
		serverUI.inputPart.SetActive(false);
		serverUI.serverPart.SetActive(true);
		NdCP.Instance.Init("0",string.Empty);
	}
	

	
	public override void startEnterWithServerOK(){

		Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForUCSDK startEnterWithServerOK>>>>>>>>>>>>>");
		PopViewManager.showWaiting(true);
		requestCertification();
	}
	
	public override void startEnterWithServerNotOK(){
		// If the SDK is not logged in, the login is retried. If it is, the server list is still
		// pending, so an error asks the player to wait.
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
		// The session id comes from the SDK, and the username was stored by OtherLoginEvent from
		// the SDK account id.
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
		SDK360.Instance.FloatingWindow(); 
	}
}
