/*
 * Slides the page horizontally with an NGUI TweenPosition over 0.3 seconds. appear moves it in
 * from 960 units to one side to the centre, and disappear moves it out to that side and then
 * raises finishEvent. Each call adds a new tween component.
 */
using UnityEngine;

public class Page : MonoBehaviour {
	
	public event EventWithNoArgs finishEvent;
	
	public void appear(bool pFromLeft)
	{
		TweenPosition tTween = gameObject.AddComponent<TweenPosition>();
		
		if(pFromLeft)
		{
		transform.localPosition = new Vector3(-960,0,0);
		tTween.from = new Vector3(-960,0,0);	
		}
		else
		{
		transform.localPosition = new Vector3(960,0,0);
		tTween.from = new Vector3(960,0,0);	
		}
		
		tTween.to = new Vector3(0,0,0);
		tTween.duration = 0.3f;
		tTween.Play(true);
	}
	
	public void disappear(bool pFromLeft)
	{
		TweenPosition tTween = gameObject.AddComponent<TweenPosition>();
		
		if(pFromLeft)
		{
		tTween.to = new Vector3(-960, 0, 0);	
		}
		else
		{
		tTween.to = new Vector3(960, 0, 0);	
		}
		
		transform.localPosition = Vector3.zero;
		tTween.from = new Vector3(0, 0, 0);
		tTween.duration = 0.3f;
		tTween.eventReceiver = gameObject;
		tTween.callWhenFinished = "autoDestroy";
		tTween.Play(true);
	}
	
	/// <summary>
	/// The tween reaches this by name through callWhenFinished, so renaming it breaks the finish
	/// event.
	/// </summary>
	private void autoDestroy()
	{
		if(finishEvent != null)
		{
			finishEvent();	
		}	
	}
}
