/*
 * Logs in through NdCP, then submits the player's role data once login completes. OnEnable and
 * OnDisable add and remove three NdCP handlers as a pair, so handlers do not pile up over repeated
 * enable cycles. startLogin initialises NdCP with the two key fields and calls Login at once;
 * InitSDKFinish calls Login again when the init event fires. OtherLoginEvent stores the account id
 * as the username, requests the server list and sends a loginGameRole record.
 * startEnterWithServerOK calls MGJSdk.Instance.SendCpSid before posting the inner certification
 * form.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;


public class LoginLogicForMoGoo : LoginLogic
{
    /// <summary>
    /// Passed to NdCP.Instance.Init in startLogin together with appSecret.
    /// </summary>
    private string appKey = string.Empty;
    private string appSecret = string.Empty;

    public LoginLogicForMoGoo()
    {
        
    }
    
    void OnEnable()
    {
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForMoGoo OnEnable");
        NdCP.Instance.LoginFinishEvent += OtherLoginEvent;
        NdCP.Instance.InitFinishEvent += InitSDKFinish;
		// backToLogin is bound to the GameData singleton. The matching -= in OnDisable removes it
		// only while singleTon() returns that same object.
		NdCP.Instance.LogoutCallback += GameData.singleTon().backToLogin;
    }
    
    void OnDisable()
    {
        NdCP.Instance.LoginFinishEvent -= OtherLoginEvent;
        NdCP.Instance.InitFinishEvent -= InitSDKFinish;
		NdCP.Instance.LogoutCallback -= GameData.singleTon().backToLogin;
    }

    public override void startLogin(ServerUI pServerUI)
    {
		Debugger.print("Start login from MoGoo");
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForMoGoo uI:enterGame:startLogin");
        base.startLogin(pServerUI);
        serverUI.httpHandler.initURLsFromFile();
        serverUI.inputPart.SetActive(false);
        serverUI.serverPart.SetActive(true);
        // Init comes before Login here. Login is also requested from InitSDKFinish once the init
        // event fires.
        NdCP.Instance.Init(appKey, appSecret);
        NdCP.Instance.Login();
    }

	public override void startEnterWithServerOK(){
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForMoGoo startEnterWithServerOK>>>>>>>>>>>>>");
        PopViewManager.showWaiting(true);
        // SendCpSid is called before the certification request is built.
        MGJSdk.Instance.SendCpSid();
		requestCertification();
	}
	
	public override void startEnterWithServerNotOK(){
        // With no SDK session, login is started again. With a session, the popup shows the
        // Login_WaitForServerList text.
        if (!NdCP.Instance.IsLogined())
        {
            Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForMoGoo startEnterWithServerNotOK>>>>>>>>>>>>>");
            NdCP.Instance.Login();
        }
        else
        {
            PopViewManager.showError(true, Localization.instance.Get("Login_WaitForServerList"), false, false);
        }
	}
	
	public override void requestCertification(){
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForMoGoo  requestCertification");
        Dictionary<string, string> form = new Dictionary<string, string>();
        form["action"]       = "inner";
        form["method"]       = "loginin";
        form["digitalId"]    = GameData.singleTon().username;
        form["serverId"]     = GameData.singleTon().serverID.ToString();
        form["sessionStr"]   = NdCP.Instance.SessionID.ToString();
        form["logintype"] = GameData.singleTon()._logintype;
        form["channel"] = GameData.singleTon().gameChannel.ToString();
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForAnySDK  username>>." + GameData.singleTon().username);
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForAnySDK  serverId>>." + GameData.singleTon().serverID.ToString());
        serverUI.httpHandler.requestCertification(GameData.singleTon().username, GameData.singleTon().serverID, "/AuthServer/inner.do?", form);
	}


    private void InitSDKFinish(Hashtable message)
    {
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForMoGoo  InitSDKFinish begin login>>>>");
        NdCP.Instance.Login();
    }

    private void OtherLoginEvent(Hashtable message)
    {
        // The Hashtable argument is ignored, and the outcome is read only from
        // NdCP.Instance.IsLogined().
        if (!NdCP.Instance.IsLogined())
        {
            return;
        }
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>begin OtherLoginEvent  login success  ");
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>get OtherLoginEvent  login result ： success AcccountId: " + NdCP.Instance.AcccountId.ToString() );
        GameData.singleTon().username = NdCP.Instance.AcccountId.ToString();
        serverUI.httpHandler.requestList(GameData.singleTon().username);

		// The role fields are read from playerData at the moment login finishes. zoneName is
		// always sent as an empty string.
		JSONObject param = new JSONObject();
		param.AddField("roleId", GameData.singleTon().playerData.playerID);
		param.AddField("roleName", GameData.singleTon().playerData.playerName);
		param.AddField("roleLevel", GameData.singleTon().playerData.playerLevel);
		param.AddField("zoneId", GameData.singleTon().serverID);
		param.AddField("zoneName", string.Empty);
		Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>begin Submit Data>>>" + param.ToString());
		// The JSON is sent as a string under the event name loginGameRole.
		NdCP.Instance.SubmitData("loginGameRole", param.ToString());
    }
}
