// Stand-in for NGUI 2.x controls: UISlider, UIScrollBar, UIDraggablePanel, UITable, UIImageButton (project-customised), UIButtonMessage.
using System.Collections.Generic;
using UnityEngine;

public class UISlider : IgnoreTimeScale
{
	public Transform foreground;
	public Vector2 fullSize = Vector2.zero;
	float mValue = 1f;

	public float sliderValue
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}

	protected void Awake()
	{
		// No sprite child exists here, so the slider's own transform serves as the foreground.
		if (foreground == null) { foreground = transform; }
	}
}

public class UIScrollBar : MonoBehaviour
{
	public delegate void OnScrollBarChange(UIScrollBar sb);

	public OnScrollBarChange onChange;
	float mScroll = 0f;

	public float scrollValue
	{
		get { return mScroll; }
		set
		{
			float tValue = Mathf.Clamp01(value);
			if (mScroll == tValue) { return; }
			mScroll = tValue;
			if (onChange != null) { onChange(this); }
		}
	}
}

public class UIDraggablePanel : IgnoreTimeScale
{
	public delegate void OnDragFinished();

	// Nothing drags here, so this is never called.
	public OnDragFinished onDragFinished;

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
	}

	public void ResetPosition()
	{
	}

	public void Press(bool pressed)
	{
	}

	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
	}
}

public class UITable : MonoBehaviour
{
	public delegate void OnReposition();

	public bool repositionNow = false;
	public OnReposition onReposition;

	public List<Transform> children
	{
		get
		{
			List<Transform> tList = new List<Transform>();
			for (int i = 0; i < transform.childCount; ++i) { tList.Add(transform.GetChild(i)); }
			return tList;
		}
	}

	// Lays nothing out; a requested reposition only tells onReposition.
	protected void LateUpdate()
	{
		if (!repositionNow) { return; }
		repositionNow = false;
		if (onReposition != null) { onReposition(); }
	}
}

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string pressedSprite;
	public bool isFixed;
	public Vector2 fixedSize;

	public void setImageName(string pNormal, string pPressed)
	{
		normalSprite = pNormal;
		pressedSprite = pPressed;
		UISprite tSprite = target != null ? target : GetComponentInChildren<UISprite>();
		if (tSprite != null) { tSprite.spriteName = pNormal; }
	}

	public void setFixed(bool pFixed, Vector2 pSize)
	{
		isFixed = pFixed;
		fixedSize = pSize;
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;
	// the project's addition: a button with a message sends it (e.g. a tab's index) instead of itself
	public string message;

	public void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) { return; }
		GameObject tTarget = target != null ? target : gameObject;
		tTarget.SendMessage(functionName, string.IsNullOrEmpty(message) ? (object)gameObject : message, SendMessageOptions.DontRequireReceiver);
	}
}
