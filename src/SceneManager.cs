/*
 * Changes scenes in two steps: loadScene records the destination, clears GameData and opens
 * TransitionScene, whose code later calls loadNextScene or loadNextAdditiveScene with the recorded
 * name. Update also reports the player's role to SubmitData once the land_0 scene is loaded and
 * player data exists.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour 
{
	private string nextSceneName;
	private	bool islogin = false;
	public void loadScene(string pSceneName)
	{
		nextSceneName=pSceneName;
		GameData.singleTon().cleanUp();
		
		Application.LoadLevelAsync("TransitionScene");
	}
	
	public AsyncOperation loadNextScene()
	{
		return Application.LoadLevelAsync(nextSceneName);
	}
	
	public AsyncOperation loadNextAdditiveScene()
	{
		return Application.LoadLevelAdditiveAsync(nextSceneName);
	}

	void Update()
	{
		if(!islogin && Application.loadedLevelName == "land_0" && GameData.singleTon().playerData != null)
		{
			var jsondata = new JSONObject();
			jsondata.AddField("roleId",GameData.singleTon().playerData.playerID);
			jsondata.AddField("roleName",GameData.singleTon().playerData.playerName);
			jsondata.AddField("roleLevel",GameData.singleTon().playerData.playerLevel);
			jsondata.AddField("zoneId",GameData.singleTon().serverID);
			jsondata.AddField("zoneName",GameData.singleTon().serverName);
			Debug.LogWarning(">>>>>>>>>>>>>>>>>>>>>begin Submit Data>>>"+jsondata.print());
			NdCP.Instance.SubmitData("loginGameRole", jsondata.print());
			// Limits the report to once for this object's lifetime.
			islogin = true;
		}
	}
}
