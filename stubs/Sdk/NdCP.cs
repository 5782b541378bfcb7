// Stands in for the channel SDK bridge (NdCP): sign-in answers at once with this device's id as the account; payment always answers unpaid.
using System;
using System.Collections;
using UnityEngine;

public class NdCP
{
	public delegate void SdkEvent(Hashtable message);

	private static NdCP instance;
	private bool logined;

	public event SdkEvent InitFinishEvent;
	public event SdkEvent LoginFinishEvent;
	public event SdkEvent BuyFinishEvent;
	// Nothing here logs the player out, so this is never raised.
	public event Action LogoutCallback;

	public static NdCP Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new NdCP();
			}
			return instance;
		}
	}

	// No typed account reaches the SDK, so the account is the device id.
	public string AcccountId
	{
		get { return Device.UUID; }
	}

	public string SessionID { get; private set; } = string.Empty;

	// Events are raised synchronously: callers subscribe in OnEnable, before they call Init/Login.
	public void Init(string pAppId, string pAppKey)
	{
		Debug.Log("NdCP.Init " + pAppId);
		if (InitFinishEvent != null)
		{
			InitFinishEvent(answer("1"));
		}
	}

	public void Login()
	{
		logined = true;
		SessionID = Guid.NewGuid().ToString("N");
		Debug.Log("NdCP.Login account " + AcccountId);
		if (LoginFinishEvent != null)
		{
			LoginFinishEvent(answer("1"));
		}
	}

	public bool IsLogined()
	{
		return logined;
	}

	public void U3dNdSetScreenOrientation()
	{
	}

	public void SubmitData(string pKey, string pData)
	{
		Debug.Log("NdCP.SubmitData " + pKey + " " + pData);
	}

	// Never pays: answers as a cancelled purchase (result 0, error -12), so Pay cancels the order.
	public void BuyAsyn(string pOrderId, string pProductId, string pProductName, float pPrice, double pOriginalPrice, int pCount, string pDescription, string pExtendedInfo)
	{
		Debug.Log("NdCP.BuyAsyn order " + pOrderId + " product " + pProductId + ": not paid");
		Hashtable tMessage = answer("0");
		tMessage["error"] = "-12";
		tMessage["CooOrderSerial"] = pOrderId;
		if (BuyFinishEvent != null)
		{
			BuyFinishEvent(tMessage);
		}
	}

	public void Pause()
	{
		Debug.Log("NdCP.Pause");
	}

	// Forgets the session and every listener (called when a new GameData replaces the old one).
	public void CleanUp()
	{
		logined = false;
		SessionID = string.Empty;
		InitFinishEvent = null;
		LoginFinishEvent = null;
		BuyFinishEvent = null;
		LogoutCallback = null;
	}

	public static void ExitGame()
	{
		Debug.Log("NdCP.ExitGame");
		Application.Quit();
	}

	private static Hashtable answer(string pResult)
	{
		Hashtable tMessage = new Hashtable();
		tMessage["result"] = pResult;
		return tMessage;
	}
}
