/*
 * Fades the alpha of _TintColor on the object's own material between startAlpha and endAlpha over
 * fadeTime. With autoFade on, a forward fade starts delayTime seconds after Start. excute sets the
 * first alpha and a per-second rate, and Update adds that rate each frame until the timer runs
 * out.
 */
using UnityEngine;
using System.Collections;

public class TintColorFader : MonoBehaviour 
{
	public bool autoFade;
	public float delayTime;
	public float fadeTime = 1;
	
	public float startAlpha;
	public float endAlpha;
	
	private Material modelMaterial;
	private bool startFade;
	private float timer;
	private float fadeSpeed;
	private Color fadeColor;
	
	void Start() {
		if(autoFade) {
			excuteAfterTime(true,delayTime);
		}
	}
	
	void Update() {
		if(startFade) {
			timer -= Time.deltaTime;
			
			Color tColor = modelMaterial.GetColor("_TintColor");
			fadeColor = new Color(tColor.r,tColor.g,tColor.b,tColor.a+fadeSpeed*Time.deltaTime);
			
			modelMaterial.SetColor("_TintColor",fadeColor);
			
			if(timer <= 0) {
				startFade = false;
			}
		}
	}
	
	public void excuteAfterTime(bool pForward, float pDelay) {
		StartCoroutine(delayExcute(pForward,pDelay));
	}
	
	public void excute(bool pForward) {
		// A zero fadeTime does nothing, which keeps the rate below from dividing by zero.
		if(fadeTime == 0) return;
		
		timer = fadeTime;
		
		Renderer tRenderer = GetComponent<Renderer>();
		
		if(tRenderer != null) {
			modelMaterial = tRenderer.material;
		}
		
		if(pForward) {
			Color tColor = modelMaterial.GetColor("_TintColor");
			modelMaterial.SetColor("_TintColor",new Color(tColor.r,tColor.g,tColor.b,startAlpha));
			fadeSpeed = (endAlpha-startAlpha)/timer;
		} else {
			Color tColor = modelMaterial.GetColor("_TintColor");
			modelMaterial.SetColor("_TintColor",new Color(tColor.r,tColor.g,tColor.b,endAlpha));
			fadeSpeed = (startAlpha-endAlpha)/timer;
		}
		
		startFade = true;
	}
	
	public void blink(float pBlinkTime) {
		fadeTime = pBlinkTime;
		excute(true);
		// The backward fade starts half a second after the forward fade ends, so blink(1) fades in
		// over 1 second and starts fading out at 1.5 seconds.
		StartCoroutine(delayExcute(false,fadeTime+0.5f));
	}
	
	
	IEnumerator delayExcute(bool pForward, float pDelay) {
		yield return new WaitForSeconds(pDelay);
		
		excute(pForward);
	}
}
