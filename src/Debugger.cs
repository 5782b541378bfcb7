/*
 * Logs messages through Debug.Log only when isEnabled is set, and it is false by default.
 */
using UnityEngine;

public class Debugger {
	public static bool isEnabled = false;
	
	public static void print(object pMessage) {
		if(!(isEnabled))
			return;
		
		Debug.Log(pMessage);
	}
}
