/*
 * Shows floating damage text. Start loads the JumpText prefab, and each drop call adds a copy
 * under the shared jumpTextBox and passes it the camera, text, position, height factor and colour.
 */
using UnityEngine;

/// <summary>
/// Drop blood that you just lost
/// </summary>
public class DropBlood : MonoBehaviour {
	
	private GameObject jumpText;
	public DropBlood() {
	}

	// Use this for initialization
	void Start () {
		jumpText = (GameObject)Resources.Load("UI/Others/JumpText");
	}
	
	public void drop(Camera cam, string text, Vector3 pos, float hFactor, Color pColor) {
		GameObject go = NGUITools.AddChild(GameData.singleTon().jumpTextBox, jumpText);
		JumpText tJumpText = go.GetComponent<JumpText>();
		
		tJumpText.ShowText(cam.transform,text,pos,hFactor,pColor);
	}
}
