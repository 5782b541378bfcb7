/*
 * On Start, stretches the background to the real screen width plus 6, adds 6 to its height, and
 * places the back button 65 inside the right edge.
 */
using UnityEngine;

public class UIBaseView : BaseView {

	public GameObject backgoundObject;
	public GameObject backButtonObject;
	// Use this for initialization
	void Start ()
	{
		Vector3 tTempScale = backgoundObject.transform.localScale;
		tTempScale.x = UsefulMath.getRealWidth() + 6f;
		tTempScale.y += 6f;
		backgoundObject.transform.localScale = tTempScale;

		tTempScale = backButtonObject.transform.localPosition;
		tTempScale.x = UsefulMath.getRealWidth()/2f - 65f;
		backButtonObject.transform.localPosition = tTempScale;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
