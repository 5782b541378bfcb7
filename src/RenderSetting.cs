/*
 * Holds a copy of Unity's global fog, ambient light, halo, flare and skybox settings.
 * RenderSettingToGlobal writes the fields into RenderSettings, and RenderSettingFormGlobal reads
 * them back. Awake fills the fields from the current globals, so a newly added component starts as
 * a snapshot of the scene's settings.
 */
using UnityEngine;

public class RenderSetting : MonoBehaviour {

	public bool fog;
	public FogMode fogMode; //Linear, Exponential, ExponentialSquared
	public Color fogColor;
	public float fogDensity;
	public float fogStartDistance;
	public float fogEndDistance;

	public Color ambientLight;

	public float haloStrength;
	public float flareStrength;

	public Material skybox;

	void Awake () {
		RenderSettingFormGlobal ();
	}

	/// <summary>
	/// Overwrites the scene-wide settings, so a caller that needs to undo this must take a snapshot
	/// first, as Scene does in OnEnable.
	/// </summary>
	public void RenderSettingToGlobal () {
		RenderSettings.fog = this.fog;
		RenderSettings.fogMode = this.fogMode;
		RenderSettings.fogColor = this.fogColor;
		RenderSettings.fogDensity = this.fogDensity;
		RenderSettings.fogStartDistance = this.fogStartDistance;
		RenderSettings.fogEndDistance = this.fogEndDistance;
		RenderSettings.ambientLight = this.ambientLight;
		RenderSettings.haloStrength = this.haloStrength;
		RenderSettings.flareStrength = this.flareStrength;
		RenderSettings.skybox = this.skybox;
	}

	public void RenderSettingFormGlobal () {
		this.fog = RenderSettings.fog;
		this.fogMode = RenderSettings.fogMode;
		this.fogColor = RenderSettings.fogColor;
		this.fogDensity = RenderSettings.fogDensity;
		this.fogStartDistance = RenderSettings.fogStartDistance;
		this.fogEndDistance =RenderSettings.fogEndDistance;
		this.ambientLight = RenderSettings.ambientLight;
		this.haloStrength = RenderSettings.haloStrength;
		this.flareStrength = RenderSettings.flareStrength;
		this.skybox = RenderSettings.skybox;
	}
}
