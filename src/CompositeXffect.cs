/*
 * Groups the XffectComponents on direct children. Initialize collects them once, Active and
 * DeActive switch them all, and LateUpdate turns this object off once every child effect object is
 * inactive.
 */
using UnityEngine;
using System.Collections;

public class CompositeXffect : MonoBehaviour
{
	private ArrayList XffectList = new ArrayList();
	
	void Awake()
	{
		Initialize();
	}
	
	public void Initialize() 
	{
		// Returns early when the list is already filled, so calling this again after Awake adds no
		// duplicates.
		if(XffectList.Count > 0) return;
		
		foreach(Transform child in transform)
		{
			XffectComponent xffect = child.GetComponent<XffectComponent>();
			if(xffect == null) continue;
			
			xffect.Initialize();
			XffectList.Add(xffect);
		}
	}

	public void Active()
	{
		if(!gameObject.active)
			gameObject.active = true;

		foreach(XffectComponent xffect in XffectList)
			xffect.Active();
	}
	
	public void DeActive()
	{
		foreach(XffectComponent xffect in XffectList)
			xffect.DeActive();
	}
	
	//check child Xffects are alive
	void LateUpdate()
	{
		for(int i=0;i<XffectList.Count;i++) {
			XffectComponent child = (XffectComponent)XffectList[i];
			if(child.gameObject.active)
				return;
		}
		
		gameObject.active = false;
	}
}
