/*
 * Swaps between a rushing scene prefab and a battle scene prefab. clear destroys whichever
 * instance exists before a new one is spawned, so at most one of them is alive. Start loads both
 * prefabs, registers the manager on GameData and shows the rushing scene. A battleStageDetailData
 * event then swaps in the battle scene.
 */
using UnityEngine;

public class FightThroughManager : MonoBehaviour
{
	private GameObject rushingPrefab;
	private GameObject battlePrefab;
	private GameObject curRushing;
	private GameObject curBattle;

	void OnEnable()
	{
		GameData.singleTon().registerEvent(CommandName.battleStageDetailData, new EventWithNoArgs(showBattle));
	}
	
	void OnDisable()
	{
		GameData.singleTon().unregisterEvent(CommandName.battleStageDetailData, new EventWithNoArgs(showBattle));
	}

	void Start()
	{
		rushingPrefab = Resources.Load("Scene_Prefabs/Scene_FightThrough") as GameObject;
		battlePrefab = Resources.Load("Scene_Prefabs/Scene_Stage05") as GameObject;
		// Published on GameData so other code can call showRushing or showBattle.
		GameData.singleTon().fightThroughMgr = this;
		
		showRushing();
	}
	
	public void showRushing()
	{
		clear();
		curRushing = Instantiate(rushingPrefab) as GameObject;
	}

	public void showBattle()
	{
		clear();
		curBattle = Instantiate(battlePrefab) as GameObject;
	}

	private void clear()
	{
		if(curRushing != null)
		{
			Destroy(curRushing);
			curRushing = null;
		}

		if(curBattle != null)
		{
			Destroy(curBattle);
			curBattle = null;
		}
	}
}
