/*
 * At Start, passes fixedSize to setFixed on the attached UIImageButton, if there is one.
 */
using UnityEngine;

public class UIImageButtonFixer : MonoBehaviour {
	
	public Vector2 fixedSize;
	
	// Use this for initialization
	void Start () {
		UIImageButton imageButton = GetComponent<UIImageButton>();
		
		if(imageButton != null) {
			imageButton.setFixed(true,fixedSize);
		}
	}
}
