/*
 * Serializable settings for one effect: the prefab to spawn, the controller type to attach, and
 * the values that EffectController.initParameters copies.
 */
using UnityEngine;

[System.Serializable]
public class EffectData{
	
	public EffectType effectType;
	public GameObject effectBody; 
	
	public float creationTime;

	public float fadeInTime;
	public float stayTime;
	public float fadeOutTime;

	public float xOffset;
	public float yOffset;
	public float zOffset;

	public float yAngel;
	public float scaleSpeed;

	public bool autoDestroy = true;
	public float originalScale = 1;

}
