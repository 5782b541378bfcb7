/*
 * Flies the object in a straight line from x = xDistance at a random height to the mirrored point,
 * then destroys it 0.1 seconds after it arrives.
 */
using UnityEngine;

public class BirdFly : MonoBehaviour {
	
	public float xDistance;
	public float yDistance;
	public float speed;
	
	private void Start() {
		Vector3 pos1=new Vector3(xDistance,0,1.5f);
		pos1.y=Random.Range(-yDistance,yDistance);
		Vector3 pos2=new Vector3(-pos1.x,-pos1.y,1.5f);
		float distance=Vector3.Distance(pos1,pos2);
		// For example, xDistance 10 at height 0 with speed 5 covers 20 units in 4 seconds.
		float time=distance/speed;
		transform.position=pos1;
		iTween.MoveTo(gameObject,pos2,time);
		Destroy(gameObject,time+0.1f);
	}
}
