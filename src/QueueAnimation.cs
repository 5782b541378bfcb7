/*
 * At start, plays the listed clips on the object's Animation component in order, waiting each
 * element's duration before the next clip. QueueAnimationElement holds one clip name and that
 * wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class QueueAnimationElement
{
	public string animationName;
	public float duration;
}


/// <summary>
/// Animations auto play
/// </summary>
public class QueueAnimation : MonoBehaviour {
	
	public QueueAnimationElement[] queueAnimations;
	
	// Use this for initialization
	void Start ()
	{
		//if the animation isn't exist, then log an error
		if(animation == null) {
			Debug.LogError("GameObject "+gameObject.name+" doesn't own a Animation Component! Please assign one!");
			return;
		} 
		
		StartCoroutine("queuePlayAnimation");
	}
	
	/// <summary>
	/// Queues the play animation.
	/// </summary>
	/// <returns>
	/// The play animation.
	/// </returns>
	IEnumerator queuePlayAnimation() {
		
		for(int i = 0; i < queueAnimations.Length; i++) {
			animation.Play(queueAnimations[i].animationName);
			yield return new WaitForSeconds(queueAnimations[i].duration);
		}
	}
}
