/*
 * Destroys its own game object 2.5 seconds after Start.
 */
using UnityEngine;

public class StandIn : MonoBehaviour {
	public Transform standInTransform;
	
	// Use this for initialization
	void Start()
	{
		Destroy( gameObject, 2.5f );
	}
}
