/*
 * Turns FingerGestures taps and drags into picks of colliders on layerMask, as seen through
 * operateCam. A tap raises tapHeroEvent without keeping the object. A drag stores the hit object,
 * slides it across movingPlane, then raises dropHeroEvent and clears it. Lift, move and drop all
 * do nothing while isDragEnable is false.
 */
using UnityEngine;

public class ArmyDragTapComponent : MonoBehaviour {

	public bool isDragEnable;
	public Camera operateCam;
	public LayerMask layerMask;
	public SkinnedMeshRenderer movingPlane;

	private Ray chooseRay;
	private RaycastHit raycastHitInfor;
	/// <summary>
	/// This is non-null only between a successful lift and the matching drop, and tap and lift
	/// refuse to pick while it is set.
	/// </summary>
	private GameObject choosedGameObject;

	public event EventWithTransform tapHeroEvent;
	public event EventWithTransform liftHeroEvent;
	public event EventWithTransform dropHeroEvent;

	void OnEnable () {
		FingerGestures.OnTap += new FingerGestures.TapEventHandler(tapHero);
		FingerGestures.OnDragBegin += new FingerGestures.DragBeginEventHandler (liftHero);
		FingerGestures.OnDragMove += new FingerGestures.DragMoveEventHandler (moveHero);
		FingerGestures.OnDragEnd += dropHero;
	}

	void OnDisable () {
		// Removing a freshly created delegate works because delegates compare equal by target and
		// method.
		FingerGestures.OnTap -= new FingerGestures.TapEventHandler(tapHero);
		FingerGestures.OnDragBegin -= new FingerGestures.DragBeginEventHandler (liftHero);
		FingerGestures.OnDragMove -= new FingerGestures.DragMoveEventHandler (moveHero);
		FingerGestures.OnDragEnd -= dropHero;
	}

	void tapHero(Vector2 fingerPos, int tapCount)
	{		
		if(choosedGameObject != null)
			return;
			
		chooseRay = operateCam.ScreenPointToRay(new Vector3(fingerPos.x,fingerPos.y,0));

		// Only colliders on layerMask within 500 units along the camera ray can be picked.
		if(Physics.Raycast(chooseRay, out raycastHitInfor, 500 ,layerMask.value))
		{
			choosedGameObject = raycastHitInfor.collider.gameObject;
			if(tapHeroEvent != null)
				tapHeroEvent(choosedGameObject.transform);
			
			choosedGameObject = null;	
		}
	}

	void liftHero(Vector2 fingerPos, Vector2 startPos)
	{
		if(!isDragEnable)
			return;
				
		if(choosedGameObject != null)
			return;
			
		chooseRay = operateCam.ScreenPointToRay(new Vector3(fingerPos.x,fingerPos.y,0));

		if(Physics.Raycast(chooseRay, out raycastHitInfor, 500 ,layerMask.value))
		{
			choosedGameObject = raycastHitInfor.collider.gameObject;
			if(liftHeroEvent != null)
				liftHeroEvent(choosedGameObject.transform);
		}
	}

	void moveHero(Vector2 fingerPos, Vector2 delta)
	{
		if(!isDragEnable)
			return;
		
		if(choosedGameObject == null)
			return;
			
		chooseRay = operateCam.ScreenPointToRay(new Vector3(fingerPos.x,fingerPos.y,0));
		
		float toPlaneDis = 0;
		// The ray is tested against the renderer's world-space bounding box, not its mesh, and on
		// a miss the unit stays where it was.
		if(movingPlane.bounds.IntersectRay(chooseRay,out toPlaneDis))
		{
			choosedGameObject.transform.position = chooseRay.GetPoint(toPlaneDis);
			Vector3 pos = choosedGameObject.transform.localPosition;
			// Zeroing local z keeps the unit on its parent's plane, so a hit at local (3, 1, 0.4)
			// becomes (3, 1, 0).
			pos.z =0 ;
			choosedGameObject.transform.localPosition = pos;
		}
	}

	void dropHero(Vector2 fingerPos)
	{
		if(!isDragEnable)
			return;
		
		if(choosedGameObject == null)
			return;
		
		if(dropHeroEvent != null)
        {
            Debugger.print("drop!!!!!");
			dropHeroEvent(choosedGameObject.transform);
        }
		choosedGameObject = null;
	}
}
