/*
 * Runs the channel SDK login through NdCP with this class's own app id, key and sign values.
 * startLogin calls Init, and InitSDKFinish answers InitFinishEvent with Login. OtherLoginEvent
 * reads the login result from the event message; on success it stores the SDK account id as the
 * username and requests the server list. requestCertification posts the username, server, token
 * and sign to the kuaiyong auth path.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoginLogicForKuaiYong : LoginLogic
{
	private int _appID = 0;
	private string _appKey = "YOUR_APP_KEY";
	private string _signStr = "YOUR_SIGN_KEY";

	void OnEnable()
	{
		NdCP.Instance.U3dNdSetScreenOrientation ();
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
		Debugger.print("Start login from KuaiYong");
		base.startLogin(pServerUI);
		this.serverUI.httpHandler.initURLsFromFile();
		this.serverUI.inputPart.SetActive(false);
		this.serverUI.serverPart.SetActive(true);
		// Login is not called here; it follows from InitSDKFinish or startEnterWithServerNotOK.
		NdCP.Instance.Init (_appID.ToString(), _appKey);
	}

	public override void startEnterWithServerOK()
	{
		PopViewManager.showWaiting(true);
		requestCertification();

	}

	public override void startEnterWithServerNotOK()
	{
		if (!NdCP.Instance.IsLogined ())
		{
			NdCP.Instance.Login();
		}
		else
		{
			PopViewManager.showError (true, Localization.instance.Get ("Login_WaitForServerList"));
		}
	}

	public override void requestCertification()
	{
		Dictionary<string, string> d = new Dictionary<string, string>();
		d["action"] = "kuaiyong";
		d["method"] = "login";
		d["digitalId"] = GameData.singleTon().username;
		d["serverId"] = GameData.singleTon().serverID.ToString();
		// The SDK session goes under "tokenKey" and the fixed sign string under "sign"; no login
		// type or channel is sent.
		d["tokenKey"] = NdCP.Instance.SessionID.ToString ();
		d["sign"] = _signStr;
		Debugger.print ("kuai yong token key :: <hidden>");
		this.serverUI.httpHandler.requestCertification(GameData.singleTon().username, GameData.singleTon().serverID, "/AuthServer/kuaiyong.do?", d);
	}

	void InitSDKFinish(Hashtable message)
	{
		NdCP.Instance.Login ();
	}

	void OtherLoginEvent(Hashtable message)
	{
		// Unlike the sibling classes, this reads the message rather than IsLogined. The "result"
		// entry must be a string, and only a value that parses to 1 counts as success; a missing
		// or non-numeric entry makes the cast or int.Parse throw.
		bool status = int.Parse((string)message["result"]) == 1;
		// Any other result leaves the username and the server list untouched.
		if (status)
		{
			GameData.singleTon ().username = NdCP.Instance.AcccountId.ToString();
			this.serverUI.httpHandler.requestList (GameData.singleTon ().username);
		}
	}
}
