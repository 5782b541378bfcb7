/*
 * When Actbool is set, a single tap casts a ray from chooseCam through the tap point, up to 500
 * units against layerMask, and reports the hit to its TreasureElement.
 */
using UnityEngine;

public class TreasureClicker : MonoBehaviour {
    public Camera chooseCam;
    public LayerMask layerMask;
    Ray chooseRay;//平面Ray
    RaycastHit raycastHitInfor;
    GameObject choosedGameObject;
   public bool Actbool;
    void OnEnable()
    {
        FingerGestures.OnTap +=tapMap;
    }
    void OnDisable()
    {
        FingerGestures.OnTap -= tapMap;
    }
    void tapMap(Vector2 pFingerPos,int pTapCount)
    {
        if (Actbool && pTapCount == 1)
        {
            Debug.LogWarning("--->:" + pTapCount);
            chooseRay = chooseCam.ScreenPointToRay(pFingerPos);
            if (Physics.Raycast(chooseRay, out raycastHitInfor, 500f, layerMask.value))
            {
                choosedGameObject = raycastHitInfor.collider.gameObject;
                // Requires the hit collider's direct parent to carry a TreasureElement.
                choosedGameObject.transform.parent.GetComponent<TreasureElement>().clickTreasure();
            }
        }
    }
}
