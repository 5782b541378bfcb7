/*
 * Blinks a widget by playing its TweenScale and TweenColor forward together. After the colour
 * tween's duration, it plays both in reverse.
 */
using UnityEngine;
using System.Collections;

public class UIBlink : MonoBehaviour {
	private TweenScale tweenScale;
	private TweenColor tweenColor;
	
	// Use this for initialization
	void Start () {
		tweenScale = GetComponent<TweenScale>();
		tweenColor = GetComponent<TweenColor>();
	}
	
	public void blink() {
		tweenScale.enabled = true;
		tweenScale.Play(true);
		tweenColor.enabled = true;
		tweenColor.Play(true);
		
		StartCoroutine(delayBack(tweenColor.duration));
	}
	
	IEnumerator delayBack(float pDelay)
	{
		yield return new WaitForSeconds(pDelay);
	
		tweenScale.Play(false);
		tweenColor.Play(false);
	}
}
