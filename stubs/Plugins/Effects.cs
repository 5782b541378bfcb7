// Stand-in for effect plug-ins used as components: XffectComponent, AnimationController and TronTrail (weapon trail), BlurEffect, ColorCorrectionCurves, SmoothLookAt (values kept, nothing drawn).
using System.Collections.Generic;
using UnityEngine;

public class XffectComponent : MonoBehaviour
{
	public void Initialize()
	{
	}

	public void Active()
	{
		gameObject.SetActive(true);
	}

	// The effect has nothing to play out, so it switches off at once.
	public void DeActive()
	{
		gameObject.SetActive(false);
	}
}

public class AnimationController : MonoBehaviour
{
	// Takes the project's WeaponTrail by its engine base type: Stubs cannot see src.
	List<MonoBehaviour> mTrails = new List<MonoBehaviour>();

	public void AddTrail(MonoBehaviour trail)
	{
		mTrails.Add(trail);
	}
}

public class TronTrail : MonoBehaviour
{
}

public class BlurEffect : MonoBehaviour
{
}

public class ColorCorrectionCurves : MonoBehaviour
{
	public float saturation = 1f;
}

public class SmoothLookAt : MonoBehaviour
{
	public Transform target;
}
