/*
 * Runs one SDK login path for the server screen. startLogin hides the input panel, shows the
 * server panel, and asks for the server list only if NdCP already reports a logged-in account when
 * it is called. After a server is chosen, startEnterWithServerOK shows a waiting popup and posts a
 * certification form to the inner auth endpoint, built from GameData and the NdCP session.
 * GameData.singleTon().username is the shared state: OtherLoginEvent sets it from the SDK account
 * id, and requestCertification later sends it as digitalId, so the list step has to run before
 * certification.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;


public class LoginLogicForMM : LoginLogic
{
    public LoginLogicForMM()
    {
        
    }
    
    void OnEnable()
    {
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForUCSDK OnEnable");
        // Only the screen orientation is set here, and no NdCP events are subscribed in this
        // class.
        NdCP.Instance.U3dNdSetScreenOrientation();
    }
    
    void OnDisable()
    {
    }
    
    public override void startLogin(ServerUI pServerUI)
    {
		Debugger.print("Start login from TongBuTui");
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForUCSDK uI:enterGame:startLogin");
        base.startLogin(pServerUI);
        // This runs before OtherLoginEvent, so the server-list request below goes through the URLs
        // loaded here.
        serverUI.httpHandler.initURLsFromFile();
        serverUI.inputPart.SetActive(false);
        serverUI.serverPart.SetActive(true);
        
        Hashtable ht = new Hashtable();
        // OtherLoginEvent never reads the empty table. It checks NdCP.Instance.IsLogined() itself
        // and returns at once if there is no session.
        OtherLoginEvent(ht);
    }
    
	public override void startEnterWithServerOK(){
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForUCSDK startEnterWithServerOK>>>>>>>>>>>>>");
        PopViewManager.showWaiting(true);
		requestCertification();
	}
	
	public override void startEnterWithServerNotOK(){
        // With no SDK session, login is started again. With a session, the popup shows the
        // Login_WaitForServerList text instead.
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
        // The form fields are action, method, digitalId, serverId, sessionStr, logintype and
        // channel. sessionStr comes from the SDK, and the rest come from GameData.
        form["action"]       = "inner";
        form["method"]       = "loginin";
		form["digitalId"]    = GameData.singleTon().username;
		form["serverId"]     = GameData.singleTon().serverID.ToString();
        form["sessionStr"]   = NdCP.Instance.SessionID.ToString();
        form["logintype"]    = GameData.singleTon()._logintype;
        form["channel"]      = GameData.singleTon().gameChannel.ToString();
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForAnySDK  username>>." + GameData.singleTon().username);
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForAnySDK  serverId>>." + GameData.singleTon().serverID.ToString());
        serverUI.httpHandler.requestCertification(GameData.singleTon().username, GameData.singleTon().serverID, "/AuthServer/inner.do?", form);
	}
    
    private void InitSDKFinish(Hashtable message)
    {
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForMMSDK  InitSDKFinish begin login>>>>");
        NdCP.Instance.Login();
    }
    
    
    private void OtherLoginEvent(Hashtable message)
    {
        if (!NdCP.Instance.IsLogined())
        {
            return;
        }
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>begin OtherLoginEvent  login success  ");
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>get OtherLoginEvent  login result ： success AcccountId: " + NdCP.Instance.AcccountId.ToString() );
        // The account id becomes the username that both requestList and the later certification
        // form send.
        GameData.singleTon().username = NdCP.Instance.AcccountId.ToString();
        serverUI.httpHandler.requestList(GameData.singleTon().username);
    }
}
