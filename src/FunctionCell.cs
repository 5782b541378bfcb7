/*
 * Button cell: click raises clickEvent with buttonIndex. setActive looks up the UIImageButton only
 * once and then applies buttonName as its images.
 */
using UnityEngine;

public class FunctionCell : MonoBehaviour {
	
	public int buttonIndex;
	public string buttonName;
	
	private UIImageButton buttonImg;
	
	public event EventWithInt clickEvent;
	
	public void setActive(bool pActive)
	{
		if(buttonImg == null)
			buttonImg = GetComponent<UIImageButton>();
		if(buttonImg!=null)	
		{
			if(pActive)
				buttonImg.setImageName(buttonName,buttonName);
			else
				buttonImg.setImageName(buttonName,buttonName);
		}
	}
	
	private void click()
	{
		if(clickEvent!=null)
			clickEvent(buttonIndex);
	}
}
