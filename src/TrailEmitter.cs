/*
 * Drives one WeaponTrail found among this object's children. After timeDelay seconds it registers
 * the trail with the required AnimationController, starts the trail and sets its timing. It then
 * optionally plays the legacy animation and fades the trail out trailTime seconds later. Start
 * runs this automatically when autoShow is set, and showTrail runs it on demand.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AnimationController))] 

public class TrailEmitter : MonoBehaviour {
	
	private WeaponTrail weaponTrailCom;
	
	private AnimationController animationController;
	
	public float timeDelay = 0.2f;
	
	public float trailTime = 0.5f;
	
	public float desiredTime = 0.3f;
	
	public float fadeInTime = 0.3f;
	
	public float fadeOutTime = 0.3f;
	
	public float tweenSpeed = 0.2f;

	public bool autoShow=true;
	
	// Use this for initialization
	void Start () {
		weaponTrailCom = GetComponentInChildren<WeaponTrail>();
		if(weaponTrailCom == null)
		{
			return;	
		}
		if(autoShow)
		{
		StartCoroutine(delayShowTrail(timeDelay));
		}
	}
	
	IEnumerator delayShowTrail(float pDelay)
	{
		yield return new WaitForSeconds(pDelay);
		animationController = GetComponent<AnimationController>();
		
		animationController.AddTrail(weaponTrailCom);
		weaponTrailCom.StartTrail(desiredTime, fadeInTime);
		// This must follow StartTrail, whose first call sets the owner that SetTime reads;
		// trailTime also serves as the minimum vertex spacing.
		weaponTrailCom.SetTime(trailTime, desiredTime, tweenSpeed);
		if(autoShow)
		{
			animation.Play();
		}
		yield return  new  WaitForSeconds(trailTime);
		weaponTrailCom.FadeOut(fadeOutTime);
	}
	
	public void showTrail()
	{
		if(weaponTrailCom == null)
		{
			return;	
		}
		StartCoroutine(delayShowTrail(timeDelay));
	}
	
}
