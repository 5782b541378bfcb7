// Stand-in for the FingerGestures plug-in's static gesture events (no touch input: only the host's world tap raises OnTap, and its drag the drag's begin and end).
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
	public enum SwipeDirection { Right, Left, Up, Down }

	public delegate void TapEventHandler(Vector2 fingerPos, int tapCount);
	public delegate void SwipeEventHandler(Vector2 startPos, SwipeDirection direction, float velocity);
	public delegate void DragBeginEventHandler(Vector2 fingerPos, Vector2 startPos);
	public delegate void DragMoveEventHandler(Vector2 fingerPos, Vector2 delta);
	public delegate void DragEndEventHandler(Vector2 fingerPos);
	public delegate void PinchMoveEventHandler(Vector2 fingerPos1, Vector2 fingerPos2, float delta);

	public static event TapEventHandler OnTap;
	public static event SwipeEventHandler OnSwipe;
	public static event DragBeginEventHandler OnDragBegin;
	public static event DragMoveEventHandler OnDragMove;
	public static event DragEndEventHandler OnDragEnd;
	public static event PinchMoveEventHandler OnPinchMove;

	// the host's tap on the screen, heard as a one-finger tap
	public static void tap(Vector2 pFingerPos)
	{
		if (OnTap != null) { OnTap(pFingerPos, 1); }
	}

	// the host's drag: a finger put down and lifted (where it went between, the host has put the object)
	public static void dragBegin(Vector2 pFingerPos)
	{
		if (OnDragBegin != null) { OnDragBegin(pFingerPos, pFingerPos); }
	}

	public static void dragEnd(Vector2 pFingerPos)
	{
		if (OnDragEnd != null) { OnDragEnd(pFingerPos); }
	}
}
