// Stands in for the MoGoo channel SDK bridge (MGJSdk): sending the CP session id is a logged no-op.
using UnityEngine;

public class MGJSdk
{
	private static MGJSdk instance;

	public static MGJSdk Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new MGJSdk();
			}
			return instance;
		}
	}

	public void SendCpSid()
	{
		Debug.Log("MGJSdk.SendCpSid");
	}
}
