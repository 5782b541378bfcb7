/*
 * Logs in through NdCP, with success taken from the result field of the login event. startLogin
 * loads the URLs, switches to the server panel, and calls Init with appID and appKey followed by
 * Login; InitSDKFinish calls Login again when the init event fires. On success, OtherLoginEvent
 * stores the account id as the username and requests the server list. Certification posts to the
 * tongbutui endpoint with the NdCP session as sessionStr.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;


public class LoginLogicForTB : LoginLogic
{
    /// <summary>
    /// appID is sent to Init as a string, so 0 becomes "0".
    /// </summary>
    private int appID = 0;
    private string appKey = "YOUR_APP_KEY";

    public LoginLogicForTB()
    {
        
    }
    
    void OnEnable()
    {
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
        base.startLogin(pServerUI);
        serverUI.httpHandler.initURLsFromFile();
        serverUI.inputPart.SetActive(false);
        serverUI.serverPart.SetActive(true);
        // Login is called right after Init and again from InitSDKFinish when the init event
        // arrives.
        NdCP.Instance.Init(appID.ToString(), appKey);
        NdCP.Instance.Login();
    }
    
	public override void startEnterWithServerOK(){
        PopViewManager.showWaiting(true);
		requestCertification();
	}
	
	public override void startEnterWithServerNotOK(){
        if (!NdCP.Instance.IsLogined())
        {
            NdCP.Instance.Login();
        }
        else
        {
            PopViewManager.showError(true, Localization.instance.Get("Login_WaitForServerList"), false, false);
        }
	}

    public override void requestCertification()
    {
        Dictionary<string, string> form = new Dictionary<string, string>();
        // This form has no logintype or channel fields and posts to its own endpoint.
        form["action"]       = "tongbutui";
        form["method"]       = "login";
        form["digitalId"]    = GameData.singleTon().username;
        form["serverId"]     = GameData.singleTon().serverID.ToString();
        form["sessionStr"]   = NdCP.Instance.SessionID.ToString();
        serverUI.httpHandler.requestCertification(GameData.singleTon().username, GameData.singleTon().serverID, "/AuthServer/tongbutui.do?", form);
    }

    private void InitSDKFinish(Hashtable message)
    {
        NdCP.Instance.Login();
    }


    private void OtherLoginEvent(Hashtable message)
    {
        // The result value must be a numeric string. A missing key gives null and int.Parse
        // throws; a non-string value makes the cast throw. For example, "1" is success and any
        // other number goes to the empty branch.
        bool logiResult=int.Parse((string)message["result"]) == 1;
        if(logiResult){
            GameData.singleTon().username = NdCP.Instance.AcccountId.ToString();
            serverUI.httpHandler.requestList(GameData.singleTon().username);
        }else{
            //登陆失败 
        }      
    }
}
