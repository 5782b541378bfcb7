/*
 * Runs login for one store channel through the NdCP SDK. Enabling the component hooks the SDK's
 * init, login and logout events, and unlike the similar flows it sets no screen orientation.
 * startLogin switches ServerUI to its server part and calls Login without calling Init first,
 * while InitSDKFinish also starts a login. A successful login stores the account id as username,
 * requests the server list and submits the current role data to the SDK. startEnterWithServerOK
 * then posts certification with the username, the server id and the SDK session.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoginLogicForANZHI: LoginLogic
{
	void OnEnable(){
		Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForANZHI OnEnable");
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
		serverUI.serverPart.SetActive(true);
        // Login is called here without any Init call in this file.
        NdCP.Instance.Login();
	}

	public override void startEnterWithServerOK(){
		Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForUCSDK startEnterWithServerOK>>>>>>>>>>>>>");
		PopViewManager.showWaiting(true);
		requestCertification();
	}
	
	public override void startEnterWithServerNotOK(){
		// If the SDK is not logged in, login is retried. If it is, a wait error is shown because
		// the server list has not come back.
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
		sendArgs["sessionStr"] =NdCP.Instance.SessionID.ToString();
		sendArgs["logintype"] = GameData.singleTon()._logintype;
		sendArgs["channel"] = GameData.singleTon().gameChannel.ToString();
		
		// Logs the username and server id; the session value is only noted as set and is not
		// printed.
		Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForAnySDK  username>>."+GameData.singleTon().username);
		Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForAnySDK  serverId>>."+GameData.singleTon().serverID.ToString());
		Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForAnySDK  sessionStr>>. set");
		
		serverUI.httpHandler.requestCertification(GameData.singleTon().username, GameData.singleTon().serverID,"/AuthServer/inner.do?",sendArgs);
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
		Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>get OtherLoginEvent  login result ： success AcccountId: "+NdCP.Instance.AcccountId.ToString());
		GameData.singleTon().username=	NdCP.Instance.AcccountId.ToString();
		serverUI.httpHandler.requestList(GameData.singleTon().username);
		
		// The role fields are read from GameData.playerData and serverID at login time, so they
		// hold whatever values are current then. zoneName is sent empty.
		JSONObject pjo = new JSONObject();
		pjo.AddField("roleId",GameData.singleTon().playerData.playerID);
		pjo.AddField("roleName",GameData.singleTon().playerData.playerName);
		pjo.AddField("roleLevel",GameData.singleTon().playerData.playerLevel);
		pjo.AddField("zoneId",GameData.singleTon().serverID);
		pjo.AddField("zoneName",string.Empty);
		Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>begin Submit Data>>>"+pjo.ToString());
		// The role data is sent to the SDK as a JSON string under the event name loginGameRole.
		NdCP.Instance.SubmitData("loginGameRole",pjo.ToString());
	}
}
