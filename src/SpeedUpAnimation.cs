/*
 * On start, finds the first Animation on this object or its children and sets the named clip's
 * playback speed once.
 */
using UnityEngine;

public class SpeedUpAnimation : MonoBehaviour {
	
	public string animationName;
	public float speed;
	private Animation aniCom;
	// Use this for initialization

	void Start () {
		aniCom = gameObject.GetComponentInChildren<Animation>();
		aniCom[animationName].speed = speed;
	}
}
