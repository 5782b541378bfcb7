/*
 * Scales the object linearly from its current local scale to a target. startScale fixes a
 * per-second step from the difference and time, and Update applies that step each frame until the
 * time runs out.
 */
using UnityEngine;

public class ScaleTo : MonoBehaviour {
	
	private Vector3 scaleSpeed;
	
	private float scaleTime;
	private bool isScaling;
	
	private Transform myTransform;
	
	public ScaleTo ()
	{
	}
	
	void Update()
	{
		if(isScaling) {
			float step = Mathf.Min(Time.deltaTime, scaleTime);
			scaleTime -= Time.deltaTime;
			
			myTransform.localScale += scaleSpeed*step;
			
			if(scaleTime < 0) {
				isScaling = false;
			}
		}
	}
	
	public void startScale(Vector3 pTargetScale,float pScaleTime)
	{
		myTransform = transform;
		
		scaleSpeed = (pTargetScale-myTransform.localScale)/pScaleTime;
		scaleTime = pScaleTime;
		
		isScaling = true;
	}
}
