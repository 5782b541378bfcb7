/*
 * Each time the object is enabled, waits creatTime seconds and then sets up a TrailRenderer with
 * this material, lifetime and widths, reusing the existing renderer on repeated enables.
 */
using UnityEngine;
using System.Collections;

public class TrailRendererController : MonoBehaviour {
	
	public Material material;
	
	public float time;
	
	public float startWidth;
	
	public float endWidth;
	
	public Color[] colors;
	
	public float creatTime;
	
	public float existTime;
	
	void OnEnable()
	{
		StartCoroutine (delayAddTrail (creatTime));
	}
	
	IEnumerator delayAddTrail (float pDelayTime) {
	    yield return new WaitForSeconds(pDelayTime);
		TrailRenderer tTrail = gameObject.GetComponent<TrailRenderer>();
		if (tTrail == null) tTrail = gameObject.AddComponent<TrailRenderer>();
		tTrail.material = material;
		tTrail.time = time;
		tTrail.startWidth = startWidth;
		tTrail.endWidth = endWidth;
	}
}
