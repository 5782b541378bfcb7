// Stand-in for the iTween plug-in: MoveTo/ScaleTo/LookTo go linearly to the target over "time", then send "oncomplete".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutSine }

	string mKind;
	Hashtable mArgs;
	float mTime;
	float mElapsed;
	bool mPaused;
	Vector3 mStart;
	Vector3 mEnd;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable tHash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) { tHash[args[i]] = args[i + 1]; }
		return tHash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { launch(target, "move", args); }

	public static void MoveTo(GameObject target, Vector3 position, float time) { launch(target, "move", Hash("position", position, "time", time)); }

	public static void LookTo(GameObject target, Hashtable args) { launch(target, "look", args); }

	public static void ScaleTo(GameObject target, Hashtable args) { launch(target, "scale", args); }

	public static void Pause(GameObject target)
	{
		foreach (iTween tTween in target.GetComponents<iTween>()) { tTween.mPaused = true; }
	}

	// A new tween replaces an older one of the same kind on the object.
	static void launch(GameObject pTarget, string pKind, Hashtable pArgs)
	{
		foreach (iTween tOld in pTarget.GetComponents<iTween>())
		{
			if (tOld.mKind == pKind) { tOld.enabled = false; Destroy(tOld); }
		}
		iTween tTween = pTarget.AddComponent<iTween>();
		Transform tTrans = pTarget.transform;
		tTween.mKind = pKind;
		tTween.mArgs = pArgs;
		// Only time, position, scale, x, y, z and the look and oncomplete keys are read. Easing,
		// delay, speed and local space have no effect, unlike iTween.
		tTween.mTime = pArgs.Contains("time") ? Convert.ToSingle(pArgs["time"]) : 1f;
		tTween.mStart = pKind == "scale" ? tTrans.localScale : tTrans.position;
		Vector3 tEnd = tTween.mStart;
		if (pArgs["position"] is Vector3) { tEnd = (Vector3)pArgs["position"]; }
		if (pArgs["scale"] is Vector3) { tEnd = (Vector3)pArgs["scale"]; }
		if (pArgs.Contains("x")) { tEnd.x = Convert.ToSingle(pArgs["x"]); }
		if (pArgs.Contains("y")) { tEnd.y = Convert.ToSingle(pArgs["y"]); }
		if (pArgs.Contains("z")) { tEnd.z = Convert.ToSingle(pArgs["z"]); }
		tTween.mEnd = tEnd;
	}

	void Update()
	{
		if (mPaused || mKind == null) { return; }
		mElapsed += Time.deltaTime;
		float tFactor = mTime > 0f ? Mathf.Clamp01(mElapsed / mTime) : 1f;
		if (mKind == "scale") { transform.localScale = Vector3.Lerp(mStart, mEnd, tFactor); }
		else if (mKind == "move") { transform.position = Vector3.Lerp(mStart, mEnd, tFactor); }
		// The look target is faced at once each frame, not turned towards over time as in iTween.
		object tLook = mArgs["looktarget"];
		if (tLook is Transform) { transform.LookAt(((Transform)tLook).position); }
		else if (tLook is Vector3) { transform.LookAt((Vector3)tLook); }
		if (tFactor < 1f) { return; }
		mKind = null;
		Destroy(this);
		string tMethod = mArgs["oncomplete"] as string;
		if (string.IsNullOrEmpty(tMethod)) { return; }
		GameObject tReceiver = mArgs["oncompletetarget"] as GameObject;
		if (tReceiver == null) { tReceiver = gameObject; }
		tReceiver.SendMessage(tMethod, mArgs["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
	}
}
