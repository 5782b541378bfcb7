/*
 * Lists effect event kinds; ordering differs from the Xft namespace's XftEventType.
 */
using UnityEngine;

public enum XftEventType
{
	CameraShake,
	Sound,
	Light,
	CameraRadialBlur,
	CameraGlow
}
