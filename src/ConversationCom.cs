/*
 * Runs the dialogue shown before and after a battle. It loads the first hero and enemy models at
 * their stands, parses a marker-delimited script into ConversationData entries, and steps through
 * them one sentence at a time. When the script ends, is empty or is skipped, control moves on:
 * before a battle to startFight, which swaps the dialogue objects for the gameplay ones, and after
 * a battle to backToScene or keepGoing, chosen by actionAfterTalk. The parsed list, the current
 * index and isEnd are shared between these steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds one parsed sentence: who says it, and its text with the markers stripped.
/// </summary>
[System.Serializable]
public class ConversationData
{
    public Speaker speaker;
    public string content;
}

public class ConversationCom : MonoBehaviour {

    public GameObject otherCameras;
    public GameObject gamePlayElements;
    public GameObject gamePlayUI;
    public GameObject conversationElements;
    public GameObject conversationUI;

    public GameObject enemyPanel;
    public GameObject heroPanel;

    public UILabel enemyNameLabel;
    public UILabel enemyLabel;

    public UILabel heroNameLabel;
    public UILabel heroLabel;

    //跳过按钮
    public UIButtonMessage skipBtn;

    //角色摆放位置
    public Transform heroPos;
    public Transform enemyPos;

    //id应该与discription中的顺序相同
    [HideInInspector]
    public int actionAfterTalk;

    public List<ConversationData> conversations;

    protected bool isEnd;
    protected int curSentenceIndex = -1;

    void OnEnable()
    {
        // Resets the time scale so the WaitForSeconds delay before the first sentence runs in
        // normal time.
        Time.timeScale = 1;
    }

    void Start()
    {
        if (GameData.singleTon().isInArena)
        {
            GameData.singleTon().currentSoundMgr.playBackgroundMusic(BackgroundMusicType.Battle2);
        }
        else if(GameData.singleTon().focusChapter || GameData.singleTon().isTreasureHunt)
        {
            GameData.singleTon().currentSoundMgr.playBackgroundMusic(BackgroundMusicType.Battle1);
        }
        // Only the first hero and the first enemy of the stage data are shown, so both lists must
        // hold at least one entry.
        int id1 = GameData.singleTon().battleStageDetailData.heros[0].modelID;
        GameObject model1 = ResourceLoader.loadCharacterModel(id1, false);
        model1.GetComponent<HeroStandBy>().init();
        model1.transform.parent = heroPos;
        model1.transform.localPosition = Vector3.zero;
        model1.transform.localScale = Vector3.one;
        model1.transform.localRotation = Quaternion.identity;
        heroNameLabel.text = GameData.singleTon().battleStageDetailData.heros[0].name + ":";


        int id2 = GameData.singleTon().battleStageDetailData.enemys[0].modelID;
        GameObject model2 = ResourceLoader.loadCharacterModel(id2, false);
        model2.GetComponent<HeroStandBy>().init();
        model2.transform.parent = enemyPos;
        model2.transform.localPosition = Vector3.zero;
        model2.transform.localScale = Vector3.one;
        model2.transform.localRotation = Quaternion.identity;
        enemyNameLabel.text = GameData.singleTon().battleStageDetailData.enemys[0].name + ":";
        showConversation(GameData.singleTon().battleStageDetailData.startConversation, false);
    }

    public void showConversation(string pConversation,bool pIsEnd)
    {
        isEnd = pIsEnd;
        // Starting at -1 makes the first nextSentence call land on entry 0.
        curSentenceIndex = -1;
        enemyPanel.SetActive(false);
        heroPanel.SetActive(false);
        conversations = new List<ConversationData>();
        bool res = conversationParser(pConversation);
        Debugger.print("conversation count !!!!!!:::: " + conversations.Count);
        if (!pIsEnd)
        {
            // The skip button is pointed by method name at the same exit used when the script runs
            // out.
            skipBtn.functionName = "startFight";
            if (res)
            {
                
                StartCoroutine(delayShowFirstSentence(0.3f));
            }
            else
            {
                startFight();
            }
        }
        else
        {
            skipBtn.functionName = "backToScene";
            if (res)
            {
                StartCoroutine(delayShowFirstSentence(0.3f));
            }
            else if(actionAfterTalk == 0)
            {
                backToScene();
            }
            else if (actionAfterTalk == 1)
            {
                keepGoing();
            }
        }
    }

    //如果延迟一帧开始对话则不会执行tween alpha
    IEnumerator delayShowFirstSentence(float pDelayTime)
    {
        yield return new WaitForSeconds(pDelayTime);
        nextSentence();
    }

    private void nextSentence()
    {
        // Each call advances one sentence and shows only the speaking side's panel and model.
        // Running past the last entry hides both and takes the exit for this phase.
        curSentenceIndex++;
        if (curSentenceIndex < conversations.Count)
        {
            ConversationData myConversation = conversations[curSentenceIndex];
            if (myConversation.speaker == Speaker.Hero)
            {
                enemyPanel.SetActive(false);
                enemyPos.gameObject.SetActive(false);
                heroPanel.SetActive(true);
                heroPos.gameObject.SetActive(true);
                heroLabel.text = myConversation.content;
            }
            else if (myConversation.speaker == Speaker.Enemy)
            {
                enemyPanel.SetActive(true);
                enemyPos.gameObject.SetActive(true);
                heroPanel.SetActive(false);
                heroPos.gameObject.SetActive(false);
                enemyLabel.text = myConversation.content;
            }
        }
        else
        {
            enemyPanel.SetActive(false);
            enemyPos.gameObject.SetActive(false);
            heroPanel.SetActive(false);
            heroPos.gameObject.SetActive(false);
            if (!isEnd)
            {
                startFight();
            }
            else if (actionAfterTalk == 0)
            {
                backToScene();
            }
            else if (actionAfterTalk == 1)
            {
                keepGoing();
            }
        }
    }

    private void startFight()
    {
        gamePlayElements.SetActive(true);
        otherCameras.SetActive(true);
        gamePlayUI.SetActive(true);
        conversationElements.SetActive(false);
        conversationUI.SetActive(false);
    }

    private void backToScene()
    {
        if (!GameData.singleTon().isFightingThrough)
        {
            GameData.singleTon().currentSceneMgr.loadScene("land_0");
        }
        else
        {
            GameData.singleTon().currentSceneMgr.loadScene("FightThroughScene");
        }
    }

    private void keepGoing()
    {
        PopViewManager.showWaiting(true);
        GameData.singleTon().isReplay = false;
        BattleDataRequester.requestBattleStageData(StagePrototype.getCurStageId());
    }

    /// <summary>
    /// Returns false only for null or empty input. A text with no valid marker still returns true
    /// with no entries, and nextSentence then exits at once. The expected layout is a '0' (hero) or
    /// '1' (enemy) marker, a separator character, the sentence, then a sentence-end character
    /// before the next marker.
    /// </summary>
    protected bool conversationParser(string pConversation)
    {
        if (pConversation == null || pConversation.Length == 0)
        {
            return false;
        }
        List<Speaker> speakers = new List<Speaker>();
        List<int> indexs = new List<int>();
        char[] myConversationChars = pConversation.ToCharArray();
        char markerSep = '\0';
        char sentenceEnd = '\0';
        for (int i = 0; i < myConversationChars.Length; i++)
        {
            if (!isSpeakerMarker(myConversationChars, i, indexs, markerSep, sentenceEnd))
            {
                continue;
            }
            // The first marker fixes the separator as the character after it. The second fixes the
            // sentence-end character as the one before it, and later markers must match both.
            if (indexs.Count == 0)
            {
                markerSep = myConversationChars[i + 1];
            }
            else if (indexs.Count == 1)
            {
                sentenceEnd = myConversationChars[i - 1];
            }
            if (myConversationChars[i] == '0')
            {
                speakers.Add(Speaker.Hero);
                indexs.Add(i);
            }
            else if (myConversationChars[i] == '1')
            {
                speakers.Add(Speaker.Enemy);
                indexs.Add(i);
            }
        }
        // A sentinel at the last character closes the final sentence.
        indexs.Add(pConversation.Length - 1);
        for (int i = 0; i < speakers.Count; i++)
        {
            ConversationData myConversation = new ConversationData();
            myConversation.speaker = speakers[i];
            // For "0:hi;1:yo;" the markers are at 0 and 5 and the sentinel at 9. Sentence 0 starts
            // at 2 with length 5-1-2 = 2 ("hi"); sentence 1 starts at 7 with length 9-7 = 2
            // ("yo"). The end character is left out of each sentence.
            int startIndex = indexs[i] + 2;
            int length = 0;
            if (i == speakers.Count - 1)
            {
                length = indexs[i + 1] - startIndex;
            }
            else
            {
                length = indexs[i + 1] - 1 - startIndex;
            }
            myConversation.content = pConversation.Substring(startIndex, length);
            conversations.Add(myConversation);
        }
        return true;
    }

    /// <summary>
    /// A '0' or '1' counts only if at least two characters follow it. After the first marker it
    /// must also sit three or more past the previous marker and be followed by the separator; from
    /// the third on, it must also come right after the sentence-end character.
    /// </summary>
    private static bool isSpeakerMarker(char[] pChars, int pIndex, List<int> pIndexs, char pMarkerSep, char pSentenceEnd)
    {
        if ((pChars[pIndex] != '0' && pChars[pIndex] != '1') || pIndex > pChars.Length - 3)
        {
            return false;
        }
        if (pIndexs.Count == 0)
        {
            return true;
        }
        if (pIndex < pIndexs[pIndexs.Count - 1] + 3 || pChars[pIndex + 1] != pMarkerSep)
        {
            return false;
        }
        return pIndexs.Count == 1 || pChars[pIndex - 1] == pSentenceEnd;
    }

}
