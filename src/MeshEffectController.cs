/*
 * Gives the same placement, scaling and timed destruction as ComposeEffectController. The
 * difference is that only the first Renderer found on this object or its children gets a
 * TintFader.
 */
using UnityEngine;

public class MeshEffectController : EffectController {


	void Update () {
		if(myTransform != null && scaleSpeed != 0){
			myTransform.localScale += Vector3.one * scaleSpeed * Time.deltaTime;
		}
	}

	public override void excute(){
		base.excute ();
		myTransform = transform;
		if (autoDestroy) {
			Destroy (gameObject, stayTime);	
		}
		myTransform.localPosition = new Vector3 (xOffset, yOffset, zOffset);
		myTransform.localScale = Vector3.one * originalScale;
		myTransform.localRotation = Quaternion.Euler (0, yAngel, 0);

		// This needs at least one Renderer here or below, or the gameObject access throws.
		GameObject tChildEffect = GetComponentInChildren<Renderer>().gameObject;
		TintFader tTintFader = tChildEffect.AddComponent<TintFader>();
		tTintFader.runFading(fadeInTime,fadeOutTime, stayTime);
	}
}
