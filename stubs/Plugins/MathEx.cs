// Stand-in for the weapon-trail package's MathEx helpers (real math).
using UnityEngine;

public static class MathEx
{
	// Where value lies between from and to, clamped to 0..1 (0 when from equals to).
	public static float inverseLerp(float from, float to, float value)
	{
		if (from == to) { return 0f; }
		return Mathf.Clamp01((value - from) / (to - from));
	}

	// The point of the segment edgeStart..edgeEnd closest to point.
	public static Vector3 ClosestPointOnEdge(Vector3 point, Vector3 edgeStart, Vector3 edgeEnd)
	{
		Vector3 tEdge = edgeEnd - edgeStart;
		float tLength2 = Vector3.Dot(tEdge, tEdge);
		if (tLength2 == 0f) { return edgeStart; }
		return edgeStart + tEdge * Mathf.Clamp01(Vector3.Dot(point - edgeStart, tEdge) / tLength2);
	}

	// Turns the direction along the great arc and lerps the length; falls back to a plain lerp
	// when either vector is zero or they are (anti)parallel.
	public static Vector3 Vector3Slerp(Vector3 from, Vector3 to, float t)
	{
		float tFromLength = from.magnitude;
		float tToLength = to.magnitude;
		if (tFromLength < 1e-6f || tToLength < 1e-6f) { return Vector3.Lerp(from, to, t); }
		Vector3 tFromDir = from / tFromLength;
		Vector3 tToDir = to / tToLength;
		float tAngle = Mathf.Acos(Mathf.Clamp(Vector3.Dot(tFromDir, tToDir), -1f, 1f));
		float tSin = Mathf.Sin(tAngle);
		if (tSin < 1e-4f) { return Vector3.Lerp(from, to, t); }
		Vector3 tDir = tFromDir * (Mathf.Sin((1f - t) * tAngle) / tSin) + tToDir * (Mathf.Sin(t * tAngle) / tSin);
		return tDir * Mathf.Lerp(tFromLength, tToLength, t);
	}
}
