/*
 * Destroys its own game object delayTime seconds after Start.
 */
using UnityEngine;

/// <summary>
/// Delay destroy
/// Set delay destroy time
/// </summary>
public class DelayDestroy : MonoBehaviour {
	
	public float delayTime;
	
	// Use this for initialization
	void Start ()
	{
		Destroy(gameObject, delayTime );
	}
}
