/*
 * Helpers for a view hierarchy of GameObjects. InitWithFrame sets local position from a Rect's x
 * and y plus z, and local scale from its size. AddSubView creates or reparents children under this
 * transform. RemoveFromSuperview destroys the whole object.
 */
using UnityEngine;

public class UIView : MonoBehaviour
{
	protected int z=0;
	private int maxZ=-1;
	
	protected static UIView Alloc()
	{
		GameObject gameObj=new GameObject();
		UIView Obj=gameObj.AddComponent<UIView>();
		return Obj;
	}
	public UIView InitWithFrame(Rect rect)
	{
		transform.localPosition=new Vector3(rect.x,rect.y,z);
		transform.localScale=new Vector3(rect.width,rect.height,1);
		return this;
	}

	public void RemoveFromSuperview()
	{
		Destroy(this.gameObject);
	}
	public T AddSubView<T>() where T:MonoBehaviour
	{
		GameObject go=new GameObject();
		T t=go.AddComponent<T>();
		t.transform.parent=this.transform;
		return t;
	}
	public void AddSubView(UIView view)
	{
		view.transform.parent=this.transform;
	}

	
}
