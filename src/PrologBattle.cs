/*
 * Plays a fixed sequence of prolog segments, where each index pairs a JSON text asset with a scene
 * object. showNext destroys the previous object and parses the next JSON into the shared battle
 * stage data on GameData. It then overrides the fighter names with localized strings and activates
 * the matching object. Once the list runs out, it restores main-scene music and sends NextStep to
 * the parent. PrologGameLogic.backToScene calls showNext to advance.
 */
using UnityEngine;

public class PrologBattle : MonoBehaviour
{
	public TextAsset[] prologNames;
	public GameObject[] prologElements;
	/// <summary>
	/// -1 means nothing is shown yet, so the first showNext destroys nothing and moves to index 0.
	/// </summary>
	int curIndex = -1;

	void Start ()
	{
		GameData.singleTon().currentSoundMgr.playBackgroundMusic(BackgroundMusicType.Battle2);
		// Battle segments change timeScale (1.6, 1.2), so the prolog starts at normal speed.
		Time.timeScale = 1;
		showNext();
	}

	public void showNext()
	{
		if(curIndex != -1)
		{
			DestroyObject(prologElements[curIndex]);
		}

		curIndex++;
		if(curIndex < prologNames.Length)
		{
			string tBattleDataJsonStr = prologNames[curIndex].text;
			JSONObject jsonData = new JSONObject();
			jsonData.ParseJson(tBattleDataJsonStr);
			// The parsed data is stored before the element is activated, because
			// PrologGameLogic.Start reads GameData.battleStageDetailData when its object starts.
			GameData.singleTon().battleStageDetailData = BattleDataParser.parseBattleStageDetailData(jsonData);

			GameData.singleTon().battleStageDetailData.heroName = Localization.instance.Get("Guide_HeroName");
			GameData.singleTon().battleStageDetailData.enemyName = Localization.instance.Get("Guide_EnemyName");

			prologElements[curIndex].SetActive(true);
		}
		else
		{
			GameData.singleTon().currentSoundMgr.playBackgroundMusic(BackgroundMusicType.MainScene);
			// The parent must have a NextStep receiver; SendMessage logs an error by default when
			// none exists.
			transform.parent.SendMessage("NextStep");
			Debugger.print("game over!!!");
		}

	}

	void SkipToEnd()
	{
		// Index 2 is the fixed target, so calling this while already on it does nothing.
		if(curIndex != 2)
		{
			// destroy current prolog element
			Destroy(prologElements[curIndex]);

			// jump to prolog3
			curIndex = 2;

			string tBattleDataJsonStr = prologNames[curIndex].text;
			JSONObject jsonData = new JSONObject();
			jsonData.ParseJson(tBattleDataJsonStr);
			GameData.singleTon().battleStageDetailData = BattleDataParser.parseBattleStageDetailData(jsonData);
			
			GameData.singleTon().battleStageDetailData.heroName = Localization.instance.Get("Guide_HeroName");
			GameData.singleTon().battleStageDetailData.enemyName = Localization.instance.Get("Guide_EnemyName");
			
			prologElements[curIndex].SetActive(true);
		}
	}
}
