/*
 * Spawns the hero and enemy models under their anchors and labels them. It then plays the
 * conversation one sentence at a time, showing only the current speaker's panel and model.
 * Sentences auto-advance 2 seconds after each one appears. After the last sentence, startFight
 * switches from the conversation objects to the gameplay objects, or backToScene runs when isEnd
 * is set. With no sentences, the fight starts at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PrologConversation : ConversationCom
{
	public string heroModelName;
	public string heroName;
	
	public string enemyModelName;
	public string enemyName;
	
	void OnEnable()
	{
		// WaitForSeconds runs on scaled time, so resetting the scale on every enable keeps the 0.3
		// s and 2 s delays at their real length.
		Time.timeScale = 1f;
	}
	
	void Start ()
	{
		GameObject humanModel;

		humanModel = Instantiate(Resources.Load("characters/" + heroModelName), Vector3.zero, Quaternion.identity) as GameObject;
		// The position passed to Instantiate is replaced here. Parenting first and then resetting
		// the local transform places the model exactly on the anchor.
		humanModel.transform.parent = heroPos;
		humanModel.transform.localPosition = Vector3.zero;
		humanModel.transform.localScale = Vector3.one;
		humanModel.transform.localRotation = Quaternion.identity;

		heroNameLabel.text = heroName + " : ";
		
		humanModel = Instantiate(Resources.Load("characters/" + enemyModelName), Vector3.zero, Quaternion.identity) as GameObject;
		humanModel.transform.parent = enemyPos;
		humanModel.transform.localPosition = Vector3.zero;
		humanModel.transform.localScale = Vector3.one;
		humanModel.transform.localRotation = Quaternion.identity;
		
		enemyNameLabel.text = enemyName + " : ";

		if(conversations.Count > 0)
		{
			// A 0.3 s pause passes before the first sentence; the coroutine then starts the
			// auto-advance timer itself.
			StartCoroutine(delayShowFirstSentence(0.3f));
		}
		else
		{
			startFight();
		}
	}
	
	IEnumerator delayShowFirstSentence(float pDelayTime)
	{
		yield return new WaitForSeconds(pDelayTime);
		nextSentence();
		// The coroutine is started by name because StopCoroutine(string) only stops coroutines
		// that were started with a string.
		StartCoroutine("autoSkipSentence");
	}
	
	IEnumerator autoSkipSentence()
	{
		yield return new WaitForSeconds(2f);
		nextSentence();
	}
	
	void nextSentence()
	{
		// Every advance stops and restarts the 2 s timer, so each sentence stays up a full 2
		// seconds from when it appears.
		curSentenceIndex++;
		StopCoroutine("autoSkipSentence");
		StartCoroutine("autoSkipSentence");
		// Here we can do speaker exchange
		if(curSentenceIndex < conversations.Count)
		{
			ConversationData conversationData = conversations[curSentenceIndex];
			
			if(conversationData.speaker == Speaker.Hero)
			{
				enemyPanel.SetActive(false);
				enemyPos.gameObject.SetActive(false);
				heroPanel.SetActive(true);
				heroPos.gameObject.SetActive(true);
				
				heroLabel.text = conversationData.content;
			}
			else if(conversationData.speaker == Speaker.Enemy)
			{
				enemyPanel.SetActive(true);
				enemyPos.gameObject.SetActive(true);
				heroPanel.SetActive(false);
				heroPos.gameObject.SetActive(false);
				
				enemyLabel.text = conversationData.content;
			}
		}
		else
		{
			enemyPanel.SetActive(false);
			enemyPos.gameObject.SetActive(false);
			heroPanel.SetActive(false);
			heroPos.gameObject.SetActive(false);
			
			// isEnd selects the exit: without it the scripted battle follows the talk; with it
			// backToScene runs.
			if(!isEnd)
			{
				startFight();
			}
			else
			{
				backToScene();
			}
		}
	}

	void startFight()
	{
		gamePlayElements.SetActive(true);
		otherCameras.SetActive(true);
		gamePlayUI.SetActive(true);
		conversationElements.SetActive(false);
		conversationUI.SetActive(false);
	}

	void backToScene()
	{
	}
}
