/*
 * Each time this object is enabled, it waits two seconds, advances the parent's guide sequence,
 * and then fires a named callback on a target if both are set.
 */
using UnityEngine;
using System.Collections;

public class GuideStepView : MonoBehaviour {

	public string CallBack;
	public GameObject Target;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// It is private, so it can only be reached by name, for example through SendMessage with
	/// CallBack.
	/// </summary>
	void GoMainScene()
	{
		GameData.singleTon().currentSceneMgr.loadScene("land_0");
	}

   void OnEnable ()
   {
       StartCoroutine(NextStep());
   }

   IEnumerator NextStep()
   {
       yield return new WaitForSeconds(2);
       // SendMessage requires a receiver by default, so the parent must define NextStep.
       gameObject.transform.parent.SendMessage("NextStep");
       if(Target != null && CallBack != null)
       {
           Target.SendMessage(CallBack);
       }
   }
}
