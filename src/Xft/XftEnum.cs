/*
 * Declares the option sets for the Xft effects: anchor points, emission modes and shapes, sprite
 * and direction types, affector kinds, and the settings and event kinds those affectors and
 * effects choose from.
 */
using UnityEngine;
namespace Xft
{
	/// <summary>
	/// Nine anchor points; an unset field of this type defaults to CENTER, value 0.
	/// </summary>
	public enum ORIPOINT
	{
		CENTER,
		LEFT_UP,
		LEFT_BOTTOM,
		RIGHT_BOTTOM,
		RIGHT_UP,
		BOTTOM_CENTER,
		TOP_CENTER,
		LEFT_CENTER,
		RIGHT_CENTER
	}
	
	public enum EEmitWay
	{
		ByRate,
		ByDistance,
		ByCurve,
	}
	
	public enum RSTYPE
	{
		NONE,
		SIMPLE,
		CURVE
	}
	
	public enum STYPE
	{
		BILLBOARD,
		BILLBOARD_SELF,
		XZ
	}
	
	public enum DIRECTION_TYPE
	{
		Planar,
		Cone,
		Sphere,
		Cylindrical
	}
	
	public enum EMITTYPE
	{
		POINT,
		BOX ,
		SPHERE ,
		CIRCLE,
		LINE,
		Mesh,
	}
	
	public enum AFFECTORTYPE
	{
		RotateAffector,
		UVAffector,
		UVRotAffector,
		ScaleAffector,
		ColorAffector,
		GravityAffector,
		BombAffector,
		AirFieldAffector,
		JetAffector,
		VortexAffector,
		TurbulenceAffector,
		DragAffector
	}
	
	public enum MAGTYPE
	{
		Fixed,
		Curve
	}
	
	public enum GAFTTYPE
	{
		Planar,
		Spherical
	}
	
	public enum BOMBTYPE
	{
		Planar ,Spherical , Cylindrical
	}
	
	public enum BOMBDECAYTYPE
	{
		None , Linear , Exponential
	}
	
	public enum COLOR_GRADUAL_TYPE
	{
		CLAMP,
		LOOP,
		REVERSE
	}
	
	public enum COLLITION_TYPE
	{
		Sphere,
		CollisionLayer,
	}
	
	/// <summary>
	/// Its numbering differs from the global XftEventType, where CameraShake is 0 and Sound is 1,
	/// so integer casts between the two mismatch.
	/// </summary>
	public enum XftEventType
	{
		Sound,
		CameraShake,
		Light,
		RadialBlur,
		Glow,
	}
}
