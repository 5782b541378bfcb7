/*
 * Fades this object's GUITexture alpha linearly: startFade sets the start alpha, duration and
 * per-second rate, and Update subtracts rate times frame time until the timer runs out.
 */
using UnityEngine;

public class MaskFader : MonoBehaviour 
{
	private bool startFading;
	private float curAlpha = 0.5f;
	private float timer=2;
	private float  alphaPerSecond = 0.25f;

	void Start () 
	{

	}
	
	void Update () 
	{	
		if (startFading)
		{
			timer-=Time.deltaTime;
			curAlpha-=Time.deltaTime*alphaPerSecond;
			guiTexture.color = new Color(guiTexture.color.r, guiTexture.color.g, guiTexture.color.b, curAlpha );//设置颜色的alpha通道
			if (timer<=0)
			{
				startFading=false;
			}
		}
	}


	public void startFade(float pTime,float pFrom, float pTo)
	{
		curAlpha=pFrom;//起始值
		timer=pTime;//消除时间
		// From 1 to 0 over 2 seconds gives 0.5 per second.
		alphaPerSecond = (pFrom-pTo)/pTime;//1秒多少值
		guiTexture.color = new Color(guiTexture.color.r, guiTexture.color.g, guiTexture.color.b, curAlpha );
		startFading=true;
	}


}
