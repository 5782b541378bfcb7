/*
 * Fades the alpha of one named colour on the object's own material between startAlpha and endAlpha
 * over fadeTime. excute sets the first alpha and a per-second rate, and Update then adds that rate
 * each frame until the timer runs out. Forward goes from startAlpha to endAlpha and backward goes
 * the other way, while the delayed and blink calls reach excute through a coroutine.
 */
using UnityEngine;
using System.Collections;

public class ColorFader : MonoBehaviour {
	public string colorName;
	public float startAlpha;
	public float endAlpha;
	public float fadeTime = 1;
	
	private Material modelMaterial;
	
	private bool startFade;
	private float timer;
	private float fadeSpeed;
	private Color fadeColor;
	
	void Update() {
		if(startFade) {
			timer -= Time.deltaTime;
			
			Color tColor = modelMaterial.GetColor(colorName);
			fadeColor = new Color(tColor.r,tColor.g,tColor.b,tColor.a+fadeSpeed*Time.deltaTime);
			
			modelMaterial.SetColor(colorName,fadeColor);
			
			if(timer <= 0) {
				startFade = false;
			}
		}
	}
	
	public void excuteAfterTime(bool pForward, float pDelay) {
		StartCoroutine(delayExcute(pDelay,pForward));
	}
	
	public void excute(bool pForward) {
		// A zero fadeTime returns at once, which keeps the rate from dividing by zero.
		if(fadeTime == 0) return;
		
		timer = fadeTime;
		
		Renderer tRenderer = GetComponent<Renderer>();
		
		if(tRenderer != null) {
			modelMaterial = tRenderer.material;
		}
		
		if(pForward) {
			Color tColor = modelMaterial.GetColor(colorName);
			modelMaterial.SetColor(colorName,new Color(tColor.r,tColor.g,tColor.b,startAlpha));
			// For example, startAlpha 0, endAlpha 1 and fadeTime 0.5 give 2 alpha per second.
			fadeSpeed = (endAlpha-startAlpha)/timer;
		} else {
			Color tColor = modelMaterial.GetColor(colorName);
			modelMaterial.SetColor(colorName,new Color(tColor.r,tColor.g,tColor.b,endAlpha));
			fadeSpeed = (startAlpha-endAlpha)/timer;
		}
		
		startFade = true;
	}
	
	public void blink(float pBlinkTime) {
		fadeTime = pBlinkTime;
		excute(true);
		StartCoroutine(delayExcute(fadeTime+0.5f,false));
	}
	
	
	IEnumerator delayExcute(float pDelay, bool pForward) {
		yield return new WaitForSeconds(pDelay);
		
		excute(pForward);
	}
}
