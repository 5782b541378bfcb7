/*
 * On a single tap, casts a ray from chooseCam up to 500 units on layerMask. If it hits, the hit
 * object's HeroStandBy runs actSomething and then clickEvent gets its transform. Actbool gates all
 * taps and is reset to true on each enable.
 */
using UnityEngine;

public class ClickPlayAnimation : MonoBehaviour
{
    public bool Actbool;
    public Camera chooseCam;
    public LayerMask layerMask;
	Ray  chooseRay;
    RaycastHit raycastHitInfor;
    GameObject choosedGameObject;
    public event EventWithTransform clickEvent;
	
	void OnEnable()
	{
        Actbool = true;
		FingerGestures.OnTap += tapHero;
	}
	
	void OnDisable()
	{
		FingerGestures.OnTap -= tapHero;
	}
	
	private void tapHero(Vector2 pFingerPos, int pTapCount)
	{
       if (Actbool)
       {
           if (pTapCount != 1)
               return;
           // Taps are ignored while any object named "TuiChu(Clone)" exists in the scene.
           if (!GameObject.Find("TuiChu(Clone)"))
           {
               chooseRay = chooseCam.ScreenPointToRay(new Vector3(pFingerPos.x, pFingerPos.y, 0));
               if (Physics.Raycast(chooseRay, out raycastHitInfor, 500, layerMask.value))
               {

                   choosedGameObject = raycastHitInfor.collider.gameObject;
                   HeroStandBy hs = choosedGameObject.GetComponent<HeroStandBy>();
                   hs.actSomething();
                   if (clickEvent != null)
                       clickEvent(choosedGameObject.transform);
               }
           
           }
       } 
	}
}
