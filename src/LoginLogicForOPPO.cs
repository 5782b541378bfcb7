/*
 * Runs an NdCP login where each step starts the next through an event. startLogin only calls Init;
 * the InitFinishEvent handler then calls Login, and the LoginFinishEvent handler stores the
 * account id as the username and requests the server list. OnEnable subscribes the handlers and
 * OnDisable removes the same three, so the order is Init, then init event, then Login, then login
 * event, then list. After a server is picked, startEnterWithServerOK posts the inner certification
 * form, which needs that username and the NdCP session.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;


public class LoginLogicForOPPO: LoginLogic
{
    public LoginLogicForOPPO()
    {
        
    }
    
    void OnEnable()
    {
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForUCSDK OnEnable");
        // The orientation is set before the handlers are attached. The handlers must be attached
        // before startLogin runs, or the init event would not reach InitSDKFinish.
        NdCP.Instance.U3dNdSetScreenOrientation();
        NdCP.Instance.LoginFinishEvent += OtherLoginEvent;
        NdCP.Instance.InitFinishEvent += InitSDKFinish;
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
		Debugger.print("Start login from TongBuTui");
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForUCSDK uI:enterGame:startLogin");
        base.startLogin(pServerUI);
        serverUI.httpHandler.initURLsFromFile();
        serverUI.inputPart.SetActive(false);
        serverUI.serverPart.SetActive(true);
        // No Login call follows in this method. Login starts only from InitSDKFinish, after NdCP
        // raises InitFinishEvent.
        NdCP.Instance.Init("0", string.Empty);
    }
    
	public override void startEnterWithServerOK(){
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForUCSDK startEnterWithServerOK>>>>>>>>>>>>>");
        PopViewManager.showWaiting(true);
		requestCertification();
	}
	
	public override void startEnterWithServerNotOK(){
        // With no SDK session, login is started again. With a session, the popup shows the
        // Login_WaitForServerList text.
        if (!NdCP.Instance.IsLogined())
        {
            Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForUCSDK startEnterWithServerNotOK>>>>>>>>>>>>>");
            NdCP.Instance.Login();
        }
        else
        {
            PopViewManager.showError(true, Localization.instance.Get("Login_WaitForServerList"), false, false);
        }
	}
	
	public override void requestCertification()
	{
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForUCSDK  requestCertification");
		Dictionary<string, string> form = new Dictionary<string, string>();
        form["action"]       = "inner";
        form["method"]       = "loginin";
		form["digitalId"]    = GameData.singleTon().username;
		form["serverId"]     = GameData.singleTon().serverID.ToString();
        // sessionStr is the NdCP session. digitalId is the username that OtherLoginEvent set
        // earlier.
        form["sessionStr"]   = NdCP.Instance.SessionID.ToString();
        form["logintype"]    = GameData.singleTon()._logintype;
        form["channel"] = GameData.singleTon().gameChannel.ToString();

        serverUI.httpHandler.requestCertification(GameData.singleTon().username, GameData.singleTon().serverID, "/AuthServer/inner.do?", form);
	}
    
    private void InitSDKFinish(Hashtable message)
    {
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForUCSDK  InitSDKFinish begin login>>>>");
        // This is the only place in this class where Login is called after Init.
        NdCP.Instance.Login();
    }
    
    
    private void OtherLoginEvent(Hashtable message)
    {
        // The message table is not read; the outcome comes from NdCP.Instance.IsLogined().
        if (!NdCP.Instance.IsLogined())
        {
            return;
        }
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>begin OtherLoginEvent  login success  ");
        // This username is later sent as digitalId in requestCertification.
        GameData.singleTon().username = NdCP.Instance.AcccountId.ToString();
        serverUI.httpHandler.requestList(GameData.singleTon().username);
    }
}
