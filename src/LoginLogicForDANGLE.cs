/*
 * Runs the channel SDK login through NdCP, with the SDK init done as soon as the component is
 * enabled. startLogin calls Login. OtherLoginEvent then either stores the SDK account id as the
 * username and requests the server list, or just logs the failure. requestCertification posts the
 * username, server, channel and login type, with no session value, to the inner auth path.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoginLogicForDANGLE : LoginLogic
{
	/// <summary>
	/// appID and appKey are passed to Init in OnEnable and are not changed anywhere in this class.
	/// </summary>
	private string appID = string.Empty;
	private string appKey = string.Empty;

    void OnEnable()
    {	
		Debug.LogWarning ("DANGLE------------->");
		Debug.Log("开始造");
		// Init is called before the += lines below, so InitSDKFinish only sees an InitFinishEvent
		// raised after this call returns.
		NdCP.Instance.Init (appID, appKey);
        NdCP.Instance.LoginFinishEvent += OtherLoginEvent;
        NdCP.Instance.InitFinishEvent += InitSDKFinish;
		Debug.Log("早完了");
	}

    void OnDisable()
    {
        NdCP.Instance.LoginFinishEvent -= OtherLoginEvent;
        NdCP.Instance.InitFinishEvent -= InitSDKFinish;
    }

    public override void startLogin(ServerUI pServerUI)
    {
        Debugger.print(">>>>>>>>Start login from DANGLE");
        base.startLogin(pServerUI);
        this.serverUI.httpHandler.initURLsFromFile();
        this.serverUI.inputPart.SetActive(false);
        this.serverUI.serverPart.SetActive(true);
        NdCP.Instance.Login();
    }

    public override void startEnterWithServerOK()
    {
        PopViewManager.showWaiting(true);
        requestCertification();
    }

    public override void startEnterWithServerNotOK()
    {
        Debugger.print(">>>>>>>>Start startEnterWithServerNotOK from xiao mi");
        if (!NdCP.Instance.IsLogined())
        {
            Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForxiaomi SDK startEnterWithServerNotOK>>>>>>>>>>>>>");
            NdCP.Instance.Login();
        }
        else
        {
            PopViewManager.showError(true, Localization.instance.Get("Login_WaitForServerList"));
        }
    }

    public override void requestCertification()
    {
        // Unlike the other inner variants, no session field is read from NdCP; the server gets
        // only the username, server id, channel and login type.
        Dictionary<string, string> d = new Dictionary<string, string>();
        d["action"] = "inner";
        d["method"] = "loginin";
        d["digitalId"] = GameData.singleTon().username;
        d["serverId"] = GameData.singleTon().serverID.ToString();
        d["channel"] = GameData.singleTon().gameChannel.ToString();
        d["logintype"] = GameData.singleTon()._logintype;
        this.serverUI.httpHandler.requestCertification(GameData.singleTon().username, GameData.singleTon().serverID, "/AuthServer/inner.do?", d);
    }

    void InitSDKFinish(Hashtable message)
    {
        Debugger.print("XiaoMi init finish!!!!!!!!");
        NdCP.Instance.Login();
    }

    void OtherLoginEvent(Hashtable message)
    {
        // Only the logged-in branch moves the flow on; otherwise the failure is logged and the
        // server list is not requested.
        if (NdCP.Instance.IsLogined())
        {
            GameData.singleTon().username = NdCP.Instance.AcccountId.ToString();
            Debugger.print("XiaoMi login succeed !!! get server list!");
            this.serverUI.httpHandler.requestList(GameData.singleTon().username);
        }
        else
        {
            Debugger.print("XiaoMi login failed !!! cancel login!!!");
        }
    }
}
