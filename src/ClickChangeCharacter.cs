/*
 * On each single tap, casts a ray from chooseCam up to 500 units against layerMask and stores the
 * hit collider's object in choosedGameObject. It listens only while enabled.
 */
using UnityEngine;

public class ClickChangeCharacter : MonoBehaviour
{
    public Camera chooseCam;
    public LayerMask layerMask;
	Ray  chooseRay;
    RaycastHit raycastHitInfor;
    GameObject choosedGameObject;
	
	void OnEnable()
	{
		FingerGestures.OnTap += tapHero;
	}
	
	void OnDisable()
	{
		FingerGestures.OnTap -= tapHero;
	}
	
	private void tapHero(Vector2 pFingerPos, int pTapCount)
	{
		if(pTapCount!=1)
			return;
		chooseRay = chooseCam.ScreenPointToRay(new Vector3(pFingerPos.x,pFingerPos.y,0));
		
    	if (Physics.Raycast(chooseRay, out raycastHitInfor,500, layerMask.value))
		{
         	choosedGameObject = raycastHitInfor.collider.gameObject;
		}
	}
}
