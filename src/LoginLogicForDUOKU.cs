/*
 * Runs the channel SDK login through NdCP: startLogin calls Login, and InitSDKFinish calls it
 * again on InitFinishEvent. A logged-in LoginFinishEvent leads OtherLoginEvent to store the SDK
 * account id as the username and fetch the server list. requestCertification then posts the
 * username, server, session, login type and channel to the inner auth path. Handlers are attached
 * in OnEnable and detached in OnDisable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoginLogicForDUOKU : LoginLogic
{
    void OnEnable()
    {
        Debug.LogWarning("SDK_91------------->");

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
        Debugger.print("Start login from 91");
        base.startLogin(pServerUI);
        this.serverUI.httpHandler.initURLsFromFile();
        this.serverUI.inputPart.SetActive(false);
        this.serverUI.serverPart.SetActive(true);
        // The login starts straight away; no Init call is made in this class.
        NdCP.Instance.Login();
    }

    public override void startEnterWithServerOK()
    {
        PopViewManager.showWaiting(true);
        requestCertification();
    }

    public override void startEnterWithServerNotOK()
    {
        // Entering before the SDK login is done starts Login again instead of showing an error.
        if (!NdCP.Instance.IsLogined())
        {
            NdCP.Instance.Login();
        }
        else
        {
            PopViewManager.showError(true, Localization.instance.Get("Login_WaitForServerList"));
        }
    }

    public override void requestCertification()
    {
        Dictionary<string, string> d = new Dictionary<string, string>();
        d["action"] = "inner";
        d["method"] = "loginin";
        d["digitalId"] = GameData.singleTon().username;
        d["serverId"] = GameData.singleTon().serverID.ToString();
        // The session goes under the key "sessionId" here, while the sibling inner variants use
        // "sessionStr".
        d["sessionId"] = NdCP.Instance.SessionID.ToString();
        d["logintype"] = GameData.singleTon()._logintype;
        Debugger.print("sessionID is :: <hidden>");
        d["channel"] = GameData.singleTon().gameChannel.ToString();
        this.serverUI.httpHandler.requestCertification(GameData.singleTon().username, GameData.singleTon().serverID, "/AuthServer/inner.do?", d);
    }

    void InitSDKFinish(Hashtable message)
    {
        Debugger.print("91 init finish!!!!!!!!");
        NdCP.Instance.Login();
    }

    void OtherLoginEvent(Hashtable message)
    {
        if (!NdCP.Instance.IsLogined())
        {
            return;
        }
        // requestCertification later sends this username as digitalId, so it must be set before
        // the list is requested.
        GameData.singleTon().username = NdCP.Instance.AcccountId.ToString();
        Debugger.print("91 login succeed !!! get server list!");
        this.serverUI.httpHandler.requestList(GameData.singleTon().username);
    }
}
