/*
 * Base for components that compute an object's local x/y scale and position. Start reads the
 * current values into width, height, xPos and yPos, lets a subclass's OnUpdate overwrite them, and
 * then writes them back while keeping z. With RealTimeChanging set, Update repeats this every
 * frame.
 */
using UnityEngine;

public class UILayout2D : MonoBehaviour {
	protected float width;
	protected float height;
	protected float xPos;
	protected float yPos;
	public bool RealTimeChanging;
	// Use this for initialization
	void Start () {
		width=gameObject.transform.localScale.x;
		height=gameObject.transform.localScale.y;
		
		 xPos=gameObject.transform.localPosition.x;
		 yPos=gameObject.transform.localPosition.y;
		OnUpdate();
		gameObject.transform.localScale=new Vector3(width,height,gameObject.transform.localScale.z);
		
		
		gameObject.transform.localPosition= new Vector3(xPos,yPos,gameObject.transform.localPosition.z);
	}
	private bool isInit;
	
	// Update is called once per frame
	void Update () {
		
		if(RealTimeChanging)
		{
		OnUpdate();
		gameObject.transform.localScale=new Vector3(width,height,gameObject.transform.localScale.z);
		gameObject.transform.localPosition= new Vector3(xPos,yPos,gameObject.transform.localPosition.z);
		}
		
	}
	protected virtual void OnUpdate()
	{
	}
}
