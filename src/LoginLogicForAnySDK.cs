/*
 * Runs the login flow for a channel SDK reached through NdCP. startLogin shows the server panel
 * and calls Init, and InitSDKFinish answers InitFinishEvent with Login. Once logged in,
 * OtherLoginEvent stores the SDK account id as the username and requests the server list. After a
 * server is chosen, requestCertification posts the username, server, session and login type to the
 * inner auth path.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoginLogicForAnySDK : LoginLogic
{
    void OnEnable()
    {
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForAnySDK OnEnable");
        NdCP.Instance.U3dNdSetScreenOrientation();
        // Each += here is undone by a matching -= in OnDisable, so repeated enable cycles do not
        // stack handlers that would then fire twice.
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
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForAnySDK uI:enterGame:startLogin");
        base.startLogin(pServerUI);
        this.serverUI.httpHandler.initURLsFromFile();
        this.serverUI.inputPart.SetActive(false);
        this.serverUI.serverPart.SetActive(true);
        // Only Init is called here; the SDK login starts from InitSDKFinish or from
        // startEnterWithServerNotOK.
        NdCP.Instance.Init("0", string.Empty);


    }

    public override void startEnterWithServerOK()
    {
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForAnySDK startEnterWithServerOK>>>>>>>>>>>>>");
        PopViewManager.showWaiting(true);
        requestCertification();

    }

    public override void startEnterWithServerNotOK()
    {
        // Without an SDK login, entering retries Login; with one, the Login_WaitForServerList
        // error is shown instead.
        if (!NdCP.Instance.IsLogined())
        {
            Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForAnySDK startEnterWithServerNotOK>>>>>>>>>>>>>");
            NdCP.Instance.Login();
        }
        else
        {
            PopViewManager.showError(true, Localization.instance.Get("Login_WaitForServerList"));
        }
    }

    public override void requestCertification()
    {
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForAnySDK  requestCertification");
        // Unlike the other inner variants, this sends method "login" and no channel field.
        Dictionary<string, string> d = new Dictionary<string, string>();
        d["action"] = "inner";
        d["method"] = "login";
        d["digitalId"] = GameData.singleTon().username;
        d["serverId"] = GameData.singleTon().serverID.ToString();
        d["sessionStr"] = NdCP.Instance.SessionID.ToString();
        d["logintype"] = GameData.singleTon()._logintype;
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForAnySDK  username>>." + GameData.singleTon().username);
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForAnySDK  serverId>>." + GameData.singleTon().serverID.ToString());
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForAnySDK  sessionStr>>.<hidden>");
        this.serverUI.httpHandler.requestCertification(GameData.singleTon().username, GameData.singleTon().serverID, "/AuthServer/inner.do?", d);
    }

    void InitSDKFinish(Hashtable message)
    {
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>LoginLogicForAnySDK  InitSDKFinish begin login>>>>");
        NdCP.Instance.Login();
    }

    void OtherLoginEvent(Hashtable message)
    {
        // The message table is not read; only IsLogined decides whether to go on.
        if (!NdCP.Instance.IsLogined())
        {
            return;
        }
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>begin OtherLoginEvent  login success  ");
        Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>get OtherLoginEvent  login result 锛欉success username: " + GameData.singleTon().username);
        // The account id replaces the username before requestList, and requestCertification later
        // sends this same value as digitalId.
        GameData.singleTon().username = NdCP.Instance.AcccountId.ToString();
        this.serverUI.httpHandler.requestList(GameData.singleTon().username);
    }
}
