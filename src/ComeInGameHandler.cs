/*
 * Handles the enter-game reply by deciding whether to reset the session to the land_0 scene or to
 * resume where the player is. Every reset path clears battle state and then loads land_0. Only a
 * re-login that has already logged in, with the guide disabled and isAutoLogin set, keeps the
 * current scene.
 */
using UnityEngine;

public class ComeInGameHandler : BaseHandler
{
	public ComeInGameHandler()
	{
	}

	public override void handleJson( int tCmd, string tJsonData )
	{
		Debug.LogWarning(">>>>>>>>>>>>>" + tJsonData);
		if (!GameData.singleTon().isReLogin)
		{
			GameData.singleTon().cleanUpBattleState();
			GameData.singleTon().currentSceneMgr.loadScene( "land_0" );
		}
		else if (!GameData.singleTon().hasLogined)
		{
			GameData.singleTon().isReLogin = false;
			GameData.singleTon().cleanUpBattleState();
			GameData.singleTon().currentSceneMgr.loadScene( "land_0" );
		}
		else if (GuideMananger.Instance.Enabled)
		{
			GameData.singleTon().isReLogin = false;
			GameData.singleTon().cleanUpBattleState();
			GameData.singleTon().currentSceneMgr.loadScene( "land_0" );
		}
		else
		{
			GameData.singleTon().isReLogin = false;
			if( GameData.singleTon().isAutoLogin == true )
			{
				GameData.singleTon().isAutoLogin = false;
				PopViewManager.showWaiting(false);
				Debugger.print("PopViewManager.uiRoot.transform.childCount :: " + PopViewManager.uiRoot.transform.childCount );
				Debugger.print("PopViewManager.uiRoot.transform.childCount :: " + PopViewManager.uiRoot.transform.childCount );
				Debugger.print("PopViewManager.uiRoot.transform.childCount :: " + PopViewManager.uiRoot.transform.childCount );
				// enableExceptTree runs only when uiRoot has at most one child and a top manager
				// exists; otherwise the UI is left as it is.
				if( PopViewManager.uiRoot.transform.childCount <= 1 && GameData.singleTon().currentTopMgr != null )
				{
					Debugger.print("PopViewManager.uiRoot.transform.childCount inininininin :: " + PopViewManager.uiRoot.transform.childCount );
					GameData.singleTon().currentTopMgr.funcMgr.enableExceptTree();
				}
			}
			else
			{
				GameData.singleTon().cleanUpBattleState();
				GameData.singleTon().currentSceneMgr.loadScene( "land_0" );
			}
		}
	}
}
