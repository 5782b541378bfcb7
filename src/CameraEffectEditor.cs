/*
 * Copies the inspector saturation value once, at Start, onto every ColorCorrectionCurves component
 * found on this object or its children.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraEffectEditor : MonoBehaviour {

    public float saturation;

    private List<ColorCorrectionCurves> camEffects;

	// Use this for initialization
	void Start () {
        camEffects = new List<ColorCorrectionCurves>();
        foreach (ColorCorrectionCurves myColorCorrectionCurves in GetComponentsInChildren<ColorCorrectionCurves>())
        {
            camEffects.Add(myColorCorrectionCurves);
        }
        // Later changes to saturation are not pushed again, because only Start applies it.
        foreach (ColorCorrectionCurves colorCorrectionCurves in camEffects)
        {
            colorCorrectionCurves.saturation = saturation;
        }
	}
}
