/*
 * When closed, it notifies any returnEvent listeners, then hides the panel.
 */
using UnityEngine;

public class AccountBindView : MonoBehaviour
{
	public event EventWithNoArgs returnEvent;
	public void closeView(){
		if(null != returnEvent){
			returnEvent();
		}
		gameObject.SetActive(false);
	}
}
