/*
 * Scrolls a renderer's main texture by adding to per-axis offsets each frame, using the direction
 * enum's values of -1 and 1 as sign multipliers.
 */
using UnityEngine;


public enum UVAnimationDirection{

ReverseAxis=-1,
AxisPositive=1,	
}


public class UVAnimationControl : MonoBehaviour {
	
	public bool xMovable;
	
	public UVAnimationDirection xDirection;
	
	public float xSpeed;
	
	public bool yMovable;
	
	public UVAnimationDirection yDirection;
	
	public float ySpeed;
	
	private float xOffset;
	
	private float yOffset;
	
	void Start()
	{}
	
	void Update () {
		
		if(xMovable)
		{
			// Example: xSpeed 0.5 with ReverseAxis moves the offset by -0.5 per second, reaching
			// -1 after two seconds.
			xOffset += Time.deltaTime * xSpeed*(int)xDirection;
		}
		
		if(yMovable)
		{
			yOffset += Time.deltaTime * ySpeed*(int)yDirection;
		}
		
		renderer.material.mainTextureOffset = new Vector2(xOffset, yOffset);
	}
	
}
