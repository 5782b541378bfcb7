/*
 * Each time the object is enabled, waits creatTime seconds and then adds a new TrailRenderer with
 * this material, lifetime and widths, so repeated enables add further renderers.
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
		TrailRenderer tTrail = gameObject.AddComponent<TrailRenderer>();
		tTrail.material = material;
		tTrail.time = time;
		tTrail.startWidth = startWidth;
		tTrail.endWidth = endWidth;
	}
}
