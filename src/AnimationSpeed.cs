/*
 * Sets the speed of the named clip on aniCom once at Start, so later changes to speed do nothing.
 */
using UnityEngine;


/// <summary>
/// Control the animation play speed
/// </summary>
public class AnimationSpeed : MonoBehaviour
{
#region Public Members
	
	public Animation aniCom;		//animation component
	public string animationName;	//animation used
	public float speed;				//target play speed

#endregion
	
	void Start ()
	{
		aniCom[animationName].speed = speed;
	}
}
