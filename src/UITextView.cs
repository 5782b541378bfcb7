/*
 * A UIView meant to show text through a child UILabel. Setting Text writes the label's text and
 * calls UpdateUI, which may add a UILabel subview at local z -2.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/TextView")]
public class UITextView : UIView
{
	public Vector2 Size;
	private UILabel lable;
	public string Text{get{return lable.text;}
		set
		{
		if(lable.text != value)
		{
		lable.text=value;
		UpdateUI();
		}
	}
	}
	
	void Awake()
	{
		UpdateUI();
		
	}
	// Use this for initialization
	void Start () {
	}
	
	void UpdateUI()
	{
		if(lable==null)
		{
			lable=AddSubView<UILabel>();
			lable.transform.localPosition=new Vector3(0f,0f,-2f);
		}
	}
	// Update is called once per frame
	void Update () {
	}
}
