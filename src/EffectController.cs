/*
 * Base class for the effect controllers. It holds timing, offset, rotation and scale settings
 * copied from an EffectData, plus a virtual excute hook that subclasses override to apply them.
 */
using UnityEngine;

public class EffectController : MonoBehaviour {

	public float creationTime;
	
	public float fadeInTime;
	public float stayTime;
	public float fadeOutTime;
	public float xOffset;
	public float yOffset;
	public float zOffset;
	public float yAngel;
	public float scaleSpeed;

	/// <summary>
	/// Subclasses cache this in excute. It stays null until then, which keeps their Update from
	/// scaling anything.
	/// </summary>
	protected Transform myTransform;

	public bool autoDestroy = true;
	public float originalScale = 1;

	public void initParameters(EffectData pEffectData){
		creationTime = pEffectData.creationTime;
		fadeInTime = pEffectData.fadeInTime;
		stayTime = pEffectData.stayTime;
		fadeOutTime = pEffectData.fadeOutTime;
		autoDestroy = pEffectData.autoDestroy;
		xOffset = pEffectData.xOffset;
		yOffset = pEffectData.yOffset;
		zOffset = pEffectData.zOffset;
		yAngel = pEffectData.yAngel;
		originalScale = pEffectData.originalScale;
		scaleSpeed = pEffectData.scaleSpeed;
	}
	
	public virtual void excute(){

	}
}
