/*
 * Each frame points the object's forward axis at the main camera, then tilts it 90 degrees about
 * its local X axis.
 */
using UnityEngine;


/// <summary>
/// Billboard script.
/// Attach it to some object, this object will face to the camera right now
/// </summary>
public class BillboardScript : MonoBehaviour
{
	public BillboardScript ()
	{
	}
	
	public void Main ()
	{
	}
	
	public void Update ()
	{
		transform.LookAt( Camera.main.transform.position );
		transform.Rotate( Vector3.left * -90 );
	}
}
