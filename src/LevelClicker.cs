/*
 * Turns single taps into level choices: a ray from chooseCam hits a collider, and that collider's
 * parent LevelElement is chosen.
 */
using UnityEngine;

public class LevelClicker : MonoBehaviour {
	public Camera chooseCam;
	public LayerMask layerMask;

	private Ray chooseRay;
	private RaycastHit raycastHitInfor;
	private GameObject choosedGameObject;
	public bool Actbool;
	void OnEnable () {
		FingerGestures.OnTap += tapMap;
	}
	void OnDisable () {
		FingerGestures.OnTap -= tapMap;
	}

	void tapMap (Vector2 pFingerPos, int pTapCount) {
		// Ignored unless Actbool is set; double taps are ignored, and raycasts reach 500 units
		// through layerMask only.
		if(Actbool && pTapCount == 1){
			chooseRay = chooseCam.ScreenPointToRay (pFingerPos);
			if(Physics.Raycast(chooseRay, out raycastHitInfor, 500, layerMask.value)){
				choosedGameObject = raycastHitInfor.collider.gameObject;
				if(choosedGameObject.transform.parent.GetComponent<LevelElement>() != null){
				   choosedGameObject.transform.parent.GetComponent<LevelElement>().chooseMe();
				}
			}
		}
	}
}
