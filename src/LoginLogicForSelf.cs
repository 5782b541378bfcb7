/*
 * Logs in without an SDK, using an identity built from the device or from a typed name and
 * password. Depending on serverUI.enableInput, startLogin either asks for the server list at once
 * or shows the input panel. sureUser then builds the username, saves it under the com.sanguo.dn
 * PlayerPrefs key and requests the list. startLogin reads that same key to prefill the input
 * field, so the last name used comes back on the next launch. Saveuserdata and Getuserdata store
 * and restore the typed name and password under their own keys.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoginLogicForSelf : LoginLogic
{
    public LoginLogicForSelf()
    {
    }

    public override void startLogin(ServerUI pServerUI)
    {
        Debugger.print("StartFromSelf");
        base.startLogin(pServerUI);
        // If the com.sanguo.dn key has never been saved, the field is prefilled with the device
        // UUID.
        serverUI.inputUser.text = PlayerPrefs.GetString("com.sanguo.dn", Device.UUID);

        if (!serverUI.enableInput)
        {
            serverUI.inputPart.SetActive(false);
            serverUI.serverPart.SetActive(true);
            // The username starts as the UUID, but a non-empty typed name replaces it. For
            // example, name "abc" and password "123" give "abc_123".
            GameData.singleTon().username = Device.UUID;
            if (GameData.singleTon()._inputusername.Length > 0)
            {
                GameData.singleTon().username = GameData.singleTon()._inputusername + "_" + GameData.singleTon()._inputpassword;
            }
            // The URLs must be set before requestList, which sends the request through them.
            serverUI.httpHandler.initURLsFromSelf(serverUI.isInside, serverUI.isTest);
            serverUI.httpHandler.requestList(GameData.singleTon().username);
        }
        else
        {
            serverUI.inputPart.SetActive(true);
            serverUI.serverPart.SetActive(false);
        }
    }

    public override void Regid()
    {
        // This uses "@" as the separator, while startLogin and sureUser use "_". The same input
        // "abc" and "123" gives "abc@123" here.
        GameData.singleTon().username = GameData.singleTon()._inputusername + "@" + GameData.singleTon()._inputpassword;
        Debug.LogWarning("Id:" + GameData.singleTon()._inputusername);
    }

    public override void Saveuserdata()
    {
        PlayerPrefs.SetString("Userinput_id", GameData.singleTon()._inputusername);
        PlayerPrefs.SetString("Userinput_pass", GameData.singleTon()._inputpassword);
        // Save writes the preferences to disk at once instead of waiting for the app to quit.
        PlayerPrefs.Save();
    }

    public override bool Getuserdata()
    {
        // An id that is missing or empty counts as no saved data, and the input fields are left
        // unchanged.
        if (PlayerPrefs.GetString("Userinput_id").Length > 0)
        {
            GameData.singleTon()._inputusername = PlayerPrefs.GetString("Userinput_id");
            GameData.singleTon()._inputpassword = PlayerPrefs.GetString("Userinput_pass");
            return true;
        }
        else
            return false;
    }

    public override void startEnterWithServerOK()
    {
        PopViewManager.showWaiting(true);
        requestCertification();
        Debug.LogWarning("-------->");
    }

    public override void startEnterWithServerNotOK()
    {
        // There is no SDK session to retry, so this only shows the Login_WaitForServerList popup.
        PopViewManager.showError(true, Localization.instance.Get("Login_WaitForServerList"), false, false);
    }

    public override void requestCertification()
    {
        Dictionary<string, string> form = new Dictionary<string, string>();
        form["action"] = "inner";
        // This uses method login with no session or channel fields, unlike the SDK forms that use
        // loginin.
        form["method"] = "login";
        form["logintype"] = GameData.singleTon()._logintype;
        form["digitalId"] = GameData.singleTon().username;
        form["serverId"] = GameData.singleTon().serverID.ToString();
        serverUI.httpHandler.requestCertification(GameData.singleTon().username, GameData.singleTon().serverID, "/AuthServer/inner.do?", form);
    }

    void sureUser()
    {
        Debug.LogWarning("Save User------------>" + GameData.singleTon()._inputusername);
        // The typed field wins over the UUID, and a non-empty _inputusername wins over both.
        string nameUser = Device.UUID;
        if (serverUI.inputUser.text.Length > 0)
        {
            nameUser = serverUI.inputUser.text;
        }
        serverUI.inputPart.SetActive(false);
        serverUI.serverPart.SetActive(true);
        GameData.singleTon().username = nameUser;
        if (GameData.singleTon()._inputusername.Length > 0)
        {
            GameData.singleTon().username = GameData.singleTon()._inputusername + "_" + GameData.singleTon()._inputpassword;
        }
        // The final username is saved here so that startLogin can prefill it next time.
        PlayerPrefs.SetString("com.sanguo.dn", GameData.singleTon().username);
        serverUI.httpHandler.requestList(GameData.singleTon().username);
    }

    void connectInside()
    {
        // The URLs are chosen before sureUser, because sureUser requests the server list through
        // them.
        serverUI.httpHandler.initURLsFromSelf(true, serverUI.isTest);
        sureUser();
    }

    void connectOutside()
    {
        serverUI.httpHandler.initURLsFromSelf(false, serverUI.isTest);
        sureUser();
    }
}
