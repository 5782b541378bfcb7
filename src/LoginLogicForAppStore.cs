/*
 * Logs in with a username made on the device instead of an SDK session. startLogin builds the
 * username from the device UUID, or from the typed name and password when GameData holds them, and
 * requests the server list at once. requestCertification then posts that username to the appstore
 * auth path. Saveuserdata and Getuserdata keep the typed name and password in PlayerPrefs between
 * runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LoginLogicForAppStore : LoginLogic
{
    public override void startLogin(ServerUI pServerUI)
    {
        Debugger.print("StartFromAppStore");

        base.startLogin(pServerUI);
        this.serverUI.httpHandler.initURLsFromFile();
        this.serverUI.inputPart.SetActive(false);
        this.serverUI.serverPart.SetActive(true);

        // Hyphens are stripped, so a UUID like "1a2b-3c4d" becomes "1a2b3c4d".
        GameData.singleTon().username = Device.UUID.Replace("-", string.Empty);

        if (GameData.singleTon()._inputusername.Length > 0)
        {
              // Typed credentials take priority: "tom" and "pw" give the username "tom_pw", while
              // Regid joins the same two values with "@" instead.
              GameData.singleTon().username = GameData.singleTon()._inputusername +"_"+ GameData.singleTon()._inputpassword;
        }
        Debug.LogWarning("app user---->");
        Debugger.print("app store user name : " + (GameData.singleTon()._inputusername.Length > 0 ? GameData.singleTon()._inputusername : GameData.singleTon().username));
        this.serverUI.httpHandler.requestList(GameData.singleTon().username);

    }

    public override void startEnterWithServerOK()
    {

        PopViewManager.showWaiting(true);
        requestCertification();
    }

    public override void startEnterWithServerNotOK()
    {
        // With no SDK login to retry, this always shows the wait-for-server-list error.
        PopViewManager.showError(true, Localization.instance.Get("Login_WaitForServerList"));
    }

    public override void requestCertification()
    {
        Dictionary<string, string> d = new Dictionary<string, string>();
        d["action"] = "appstore";
        d["method"] = "login";
        d["password"] = "666666";
        d["logintype"] = GameData.singleTon()._logintype;
        d["digitalId"] = GameData.singleTon().username;
        d["serverId"] = GameData.singleTon().serverID.ToString();
        this.serverUI.httpHandler.requestCertification(GameData.singleTon().username, GameData.singleTon().serverID,"/AuthServer/appstore.do?",d);
    }

    public override void Regid()
    {
        GameData.singleTon().username = GameData.singleTon()._inputusername + "@" + GameData.singleTon()._inputpassword;
        Debug.LogWarning("Id:" + GameData.singleTon()._inputusername);
    }

    public override void Saveuserdata()
    {
        PlayerPrefs.SetString("Userinput_id", GameData.singleTon()._inputusername);
        PlayerPrefs.SetString("Userinput_pass", GameData.singleTon()._inputpassword);
        PlayerPrefs.Save();
    }

    public override bool Getuserdata()
    {
        // Only a saved non-empty id counts as stored data; the password is then read without a
        // check of its own.
        if (PlayerPrefs.GetString("Userinput_id").Length > 0)
        {
            GameData.singleTon()._inputusername = PlayerPrefs.GetString("Userinput_id");
            GameData.singleTon()._inputpassword = PlayerPrefs.GetString("Userinput_pass");
            return true;
        }
        return false;
    }


}
