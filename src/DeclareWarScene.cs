/*
 * Shows one of four panels for a war-declaring activity, chosen by the state code in the server's
 * check data. Start and declare both show the waiting popup and send a request, and both the check
 * and the execute replies go to checkFinish.
 */
using UnityEngine;

public class DeclareWarScene : MonoBehaviour
{
	public GameObject declarePart;
	public GameObject notYetPart;
	public GameObject donePart;
	public GameObject getPart;
	// Use this for initialization
	void OnEnable ()
	{
		GameData.singleTon ().registerEvent (CommandName.ActivityDeclareWarCheckData, checkFinish);
		GameData.singleTon ().registerEvent (CommandName.ActivityDeclareWarExecuteData, checkFinish);
	}
	
	void OnDisable ()
	{
		GameData.singleTon ().unregisterEvent (CommandName.ActivityDeclareWarCheckData, checkFinish);
		GameData.singleTon ().unregisterEvent (CommandName.ActivityDeclareWarExecuteData, checkFinish);
	}

	void Start ()
	{
		PopViewManager.showWaiting (true);
		ActivityDeclareWarCheckDataHandler.requestActivityDeclareWarCheckData ();
	}
	
	private void declare()
	{
		PopViewManager.showWaiting (true);
		ActivityDeclareWarExecuteDataHandler.requestActivityDeclareWarExecuteData ();
	}
	
	private void checkFinish()
	{
		PopViewManager.showWaiting (false);
		// All four panels are hidden first, then one is shown for states 1101 to 1104; any other
		// code leaves all of them hidden.
		int tState = GameData.singleTon ().activityDeclareWarCheckData.state;
		declarePart.SetActive (false);
		notYetPart.SetActive (false);
		donePart.SetActive (false);
		getPart.SetActive (false);
		if (tState == 1101) 
		{
			notYetPart.SetActive(true);
		}
		else if (tState == 1102) 
		{
			donePart.SetActive(true);
		}
		else if (tState == 1103) 
		{
			declarePart.SetActive(true);
		}
		else if (tState == 1104) 
		{
			getPart.SetActive (true);
		}
	}
	
	private void exit()
	{
		GameData.singleTon ().currentSceneMgr.loadScene ("land_0");
	}
}
