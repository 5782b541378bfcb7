/*
 * Makes an object bob back and forth. After DeayTime seconds it records the local position and
 * adds an NGUI TweenPosition that ping-pongs Radian/2 either side of that position along the
 * chosen axis, each leg lasting SingleTime. It then removes itself. For example, Radian 10 at
 * y=100 tweens between 95 and 105.
 */
using UnityEngine;
using System.Collections;

public class UIPingPongAnimation : MonoBehaviour {
	
	public enum Direction{Horizontal,Vertical}; 
	
	private bool isInit;
	
	public Direction DIR=Direction.Vertical;
	public float Radian=10f;
	
	public float SingleTime=0.5f;
	
	public float DeayTime=0.5f;
	
	private float minRadian;
	private	float maxRadian;
	
	void Awake(){
		// Overrides any inspector value, so each leg always lasts 0.2 seconds.
		SingleTime=0.2f;
	}

	void LateUpdate () {
		if(!isInit)
		{
			// isInit ensures the delayed setup starts only once.
			StartCoroutine("Init");
			isInit=true;
		}
	}

	private float curRadian=0;
	private IEnumerator Init()
	{
		yield return new WaitForSeconds(DeayTime);

        postion=transform.localPosition;
        minRadian = -Radian/2;
		maxRadian = Radian/2;
		
		Vector3 locationPostion=postion;

		TweenPosition tween=gameObject.AddComponent<TweenPosition>();
		tween.duration=SingleTime;
			
		tween.style=UITweener.Style.PingPong;
		if(DIR==Direction.Horizontal){
			locationPostion.x+=minRadian;
			tween.from=locationPostion;			
			locationPostion =postion;
			locationPostion.x += maxRadian;

			tween.to=locationPostion;
		}else if(DIR==Direction.Vertical)
		{
			locationPostion.y+=minRadian;
			 tween.from=locationPostion;			
			locationPostion =postion;
			locationPostion.y += maxRadian;
			 tween.to=locationPostion;
		}		
		
		
		Init();
		Destroy(this);
	}
	
	private Vector3 postion;
}
