/*
 * Fades the alpha of a renderer's _TintColor in from 0 and back out over a stay period. runFading
 * sets the times and starts the fade-in. A coroutine starts the fade-out so it ends as stayTime
 * runs out. Update moves alpha by fadeSpeed per second in whichever phase is active.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class TintFader : MonoBehaviour
{


	public TintFader()
	{

	}

	bool startFadeIn;
	bool startFadeOut;
	float fadeSpeed;
	Color fadeColor;
	float fadeInTime;
	float fadeOutTime;
	float stayTime;

	Material modelMaterial;

	// Update is called once per frame
	void Update()
	{
		if (startFadeIn)
		{
            fadeInTime -= Time.deltaTime;

            Color modelColor = modelMaterial.GetColor("_TintColor");
            // Alpha changes by a fixed step each frame and isn't clamped, so the last frame can
            // overshoot the target a little.
            fadeColor = new Color(modelColor.r, modelColor.g, modelColor.b, modelColor.a + fadeSpeed * Time.deltaTime);
            modelMaterial.SetColor("_TintColor", fadeColor);
            
            
            if (fadeInTime <= 0.0f)
                startFadeIn = false;
		}

		if (startFadeOut)
		{
            fadeOutTime -= Time.deltaTime;
            
            Color modelColor = modelMaterial.GetColor("_TintColor");
            fadeColor = new Color(modelColor.r, modelColor.g, modelColor.b, modelColor.a - fadeSpeed * Time.deltaTime);
            modelMaterial.SetColor("_TintColor", fadeColor);

            if (fadeOutTime <= 0.0f)
                startFadeOut = false;
		}
	}

	public void runFading(float pFadeInTime, float pFadeOutTime, float pStayTime)
	{
        fadeInTime = pFadeInTime;
        fadeOutTime = pFadeOutTime;
        stayTime = pStayTime;
		modelMaterial =GetComponent<Renderer>().material;

		// With a fade-in time of 0 the current alpha stays. With no _TintColor property, the
		// method returns before the fade-out is scheduled, so nothing fades.
		if(fadeInTime != 0.0f){
			
			if(!modelMaterial.HasProperty("_TintColor")) return;
			
			Color modelColor = modelMaterial.GetColor("_TintColor");
			modelMaterial.SetColor("_TintColor",new Color(modelColor.r,modelColor.g,modelColor.b,0.0f));
			// The speed brings alpha back to its starting value in fadeInTime: an alpha of 0.8
			// over 0.4 s gives 2 per second.
			fadeSpeed = modelColor.a/fadeInTime;
			startFadeIn = true;
		}
		// The fade-out starts fadeOutTime before stayTime: with a stayTime of 2 and fadeOutTime of
		// 0.5, it starts at 1.5 s and reaches 0 near 2 s.
		StartCoroutine(delayFadeOut(stayTime -fadeOutTime));
	}

    IEnumerator delayFadeOut(float pDelayTime)
    {
        yield return new WaitForSeconds(pDelayTime);
        
        if (fadeOutTime != 0.0f && modelMaterial.HasProperty("_TintColor"))
        {
            Color originalColor = modelMaterial.GetColor("_TintColor");
            // The speed comes from the alpha at that moment, so it reaches 0 in fadeOutTime.
            fadeSpeed = originalColor.a / fadeOutTime;
            startFadeOut = true;
        }
    }
}
