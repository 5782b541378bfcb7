/*
 * Battle HUD. Start hands its root to PopViewManager, and initGameUI reads
 * GameData.battleStageDetailData to set up the hero and enemy PlayerInf panels and start the round
 * tween. During battle, setRound, markCharacterDead, refreshHPBar and hideHPBars forward updates
 * to the two panels, with tag 1 meaning the hero side and tag 0 the enemy side.
 */
using UnityEngine;

public class GameUI : MonoBehaviour
{
    public GameObject root;
    public UIAnchor showerContainer;

    public GameObject informationPart;
    public UILabel roundLabel;
    public GameObject[] roundStars;
    public PlayerInf heroInf;
    public PlayerInf enemyInf;

    public GameObject bars;

    public SliderController heroBar;
    public SliderController enemyBar;

    public GameObject skipButton;

    public GameObject speedButtons;
    public GameObject speed1;
    public GameObject speed2;

    public WinBoard winBoard;
    public FailBoard faiBoard;

    public TweenPosition roundTween;
    public TweenPosition roundLabelTween;

    BattleStageDetailData battleStageDetailData;

    void Start()
    {
        PopViewManager.uiRoot = root;
    }

    public void initGameUI()
    {
        battleStageDetailData = GameData.singleTon().battleStageDetailData;

        bool ifHeroFirst = false;
        // Only firstChance == 1 puts the hero first; every other value marks the enemy as first.
        if (battleStageDetailData.firstChance == 1)
        {
            ifHeroFirst = true;
        }

        heroInf.init(battleStageDetailData.heroName, battleStageDetailData.heroMorale, GameData.singleTon().currentCharacterMgr.getAllHeroIcons(), ifHeroFirst);
		enemyInf.init(battleStageDetailData.enemyName,battleStageDetailData.enemyMorale, GameData.singleTon().currentCharacterMgr.getAllEnemyIcons(), !ifHeroFirst);

        roundTween.enabled = true;
        roundTween.Play(true);
    }

    public void setRound(int pRound)
    {
        // Rounds are zero-based: pRound 0 shows "1" with three stars, pRound 2 shows "3" with one
        // star, and pRound 3 or more shows no stars.
        roundLabel.text = (pRound + 1).ToString();
        int pStarNumber = 3 - pRound;

        for (int i = 0; i < roundStars.Length; i++)
        {
            roundStars[i].SetActive(false);

            if (i < pStarNumber)
            {
                roundStars[i].SetActive(true);
            }
        }
    }

    public void markCharacterDead(int pTag, int pOrder)
    {
        // Tags other than 1 and 0 are ignored.
        if (pTag == 1)
        {
            heroInf.markHeroDead(pOrder);
        }
        else if (pTag == 0)
        {
            enemyInf.markHeroDead(pOrder);
        }
    }

    public void refreshHPBar(int pTag)
    {
        if (pTag == 1)
        {
            heroInf.setHPBar(GameData.singleTon().currentCharacterMgr.getAllHeroHPRatio());
        }
        else if (pTag == 0)
        {
            enemyInf.setHPBar(GameData.singleTon().currentCharacterMgr.getAllEnemyHPRatio());
        }
    }

    public void hideHPBars()
    {
        heroInf.hideHpBar();
        enemyInf.hideHpBar();
    }
}
