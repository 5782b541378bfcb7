// Stands in for the 360 channel SDK bridge (SDK360): its floating window is a logged no-op.
using UnityEngine;

public class SDK360
{
	private static SDK360 instance;

	public static SDK360 Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new SDK360();
			}
			return instance;
		}
	}

	public void FloatingWindow()
	{
		Debug.Log("SDK360.FloatingWindow");
	}
}
