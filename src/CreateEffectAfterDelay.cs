/*
 * Spawns an effect prefab as a child of this object after waiting the EffectData's creationTime,
 * then attaches the controller that matches its effectType and runs it. create stores the data and
 * starts the wait, and delayCreate does the spawning once the wait ends.
 */
using UnityEngine;
using System.Collections;

public class CreateEffectAfterDelay : MonoBehaviour {

	private EffectData effectData;
	public void create (EffectData pEffectData){
		effectData = pEffectData;
		StartCoroutine (delayCreate (effectData.creationTime));
	}
	
	IEnumerator delayCreate (float pTime){
		yield return new WaitForSeconds (pTime);
		// The data is checked after the wait, and a null effectBody spawns nothing.
		if (effectData != null && effectData.effectBody != null) {
			GameObject tEffectBody = (GameObject)Instantiate (effectData.effectBody, Vector3.zero, Quaternion.identity);
			// The body is parented here and reset to the local origin at unit scale. excute then
			// replaces position and scale with the configured offsets and originalScale.
			tEffectBody.transform.parent = this.transform;
			tEffectBody.transform.localPosition = Vector3.zero;
			tEffectBody.transform.localScale = Vector3.one;
			// An effectType that none of these branches match leaves the body spawned with no
			// controller, so it neither fades nor auto-destroys.
			if(effectData.effectType == EffectType.TrailEffect){
				TrailEffectController tTrailEC = tEffectBody.AddComponent<TrailEffectController>();
				// initParameters must run before excute, because excute reads the copied fields.
				tTrailEC.initParameters(effectData);
				tTrailEC.excute();
			}else if(effectData.effectType == EffectType.MeshEffect){
				MeshEffectController tMeshEC = tEffectBody.AddComponent<MeshEffectController>();
				tMeshEC.initParameters(effectData);
				tMeshEC.excute();
			}else if(effectData.effectType == EffectType.ParticleEffect){
				ParticleEffectController tParticleEC = tEffectBody.AddComponent<ParticleEffectController>();
				tParticleEC.initParameters(effectData);
				tParticleEC.excute();
			}else if(effectData.effectType == EffectType.ComposeEffect){
				ComposeEffectController tComposeEC = tEffectBody.AddComponent<ComposeEffectController>();
				tComposeEC.initParameters(effectData);
				tComposeEC.excute();
			}
		}
	}
	

}
