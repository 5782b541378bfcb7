/*
 * Battle-defeat panel. show places the side buttons for the screen width, enables one button group
 * by player level, plays the background tweens and starts delayShow. delayShow reveals the word
 * after the given delay and fills the rewards 0.3 seconds later. fillRewards shows either the food
 * part alone, or the normal part with the level labels, the prestige bar and a gold or
 * contribution counter. The bar animation goes through playerExpEffect, which takes the
 * upgradeEffect path when GuideMananger reports a level-up.
 */
using UnityEngine;
using System.Collections;

public class FailBoard : MonoBehaviour
{
    public TweenColor backTweenColor;
    public TweenColor backTweenColor_black;

    public GameObject normalRewardPart;
    public GameObject foodRewardPart;
    public GameObject word;

    public UILabel newLevelLabel;
    public UILabel oldLevelLabel;
    public GameObject upgradePart;

    public UISlider prestigeBar;
    public UILabel prestigeLabel;
    public UISprite goldSign;
    public UILabel goldLabel;

    public GameObject buttons;

    public GameObject Level2_4Buttons;
    public GameObject Level5_6Buttons;
    public GameObject Level7_12Buttons;
    public GameObject LevelAfter12Buttons;



    public Transform closeBtnTrans;
    public Transform replayBtnTrans;

    private BattleResult battleResult;
    private float expBarValue;

    public void show(BattleResult pBR)
    {
        fitScreen();

        Level2_4Buttons.SetActive(false);
        Level5_6Buttons.SetActive(false);
        Level7_12Buttons.SetActive(false);
        LevelAfter12Buttons.SetActive(false);

        int lv = GameData.singleTon().playerData.playerLevel;

        // Levels 1-3, 4-6 and 7-12 pick the first three groups. Anything else, including 0 or
        // below, falls through to LevelAfter12Buttons.
        if (lv >= 1 && lv <= 3)
        {
            Level2_4Buttons.SetActive(true);
        }
        else if (lv >= 4 && lv <= 6)
        {
            Level5_6Buttons.SetActive(true);
        }
        else if (lv >= 7 && lv <= 12)
        {
            Level7_12Buttons.SetActive(true);
        }
        else
        {
            LevelAfter12Buttons.SetActive(true);
        }



        battleResult = pBR;

        gameObject.SetActive(true);

        backTweenColor.Play(true);
        backTweenColor_black.Play(true);

        // With a delay of 0.5, the word appears at 0.5 s and the rewards fill at 0.8 s.
        StartCoroutine(delayShow(0.5f));
    }

    public void showButtons()
    {
        buttons.SetActive(true);
    }

    private void fitScreen()
    {
        float width = UsefulMath.getRealWidth();

        // The buttons sit 60 units in from each edge of the scaled width, so a width of 1136 puts
        // close at x = 508 and replay at x = -508.
        closeBtnTrans.localPosition = new Vector3(width * 0.5f - 60f, 0f, 0f);
        replayBtnTrans.localPosition = new Vector3(60f - width * 0.5f, 0f, 0f);
    }

    private IEnumerator delayShow(float pDelay)
    {
        yield return new WaitForSeconds(pDelay);

        word.SetActive(true);

        yield return new WaitForSeconds(0.3f);
        fillRewards();
    }

    private void fillRewards()
    {
        // In the fighting-through case only the food part is shown, and none of the level, bar or
        // counter updates below run.
        if (GameData.singleTon().isFightingThrough)
        {
            foodRewardPart.SetActive(true);
        }
        else
        {
            normalRewardPart.SetActive(true);

            // When a level-up is flagged, the player's level has already been raised, so the old
            // label shows the current level minus one.
            if (GuideMananger.Instance.isShowUpgradeLvTipView)
            {
                //战斗失败，玩家已升级
                oldLevelLabel.text = "LV." + (GameData.singleTon().playerData.playerLevel - 1);
                newLevelLabel.text = "LV." + GameData.singleTon().playerData.playerLevel;
                upgradePart.SetActive(true);
            }
            else
            {
                //战斗失败，玩家未升级
                oldLevelLabel.text = "LV." + GameData.singleTon().playerData.playerLevel;
                upgradePart.SetActive(false);
            }


            // The bar fill is current exp over the prestige needed for the current level, so 150
            // of 600 gives 0.25.
            expBarValue = (float)GameData.singleTon().playerData.currentExp
                    / (float)PrestigePrototype.getPrestigeByLevel(GameData.singleTon().playerData.playerLevel);

            prestigeLabel.GetComponent<NumberRoller>().rollNumber(0, battleResult.prestige, 1f);

            playerExpEffect();


            if (!GameData.singleTon().isTreasureHunt)
            {
                // In the arena the counter shows contribution with the jungong sprite; otherwise
                // it shows gold with the yinbi sprite. Treasure hunts hide both.
                goldSign.spriteName = (GameData.singleTon().isInArena) ? "button_jungong" : "button_yinbi";

                int pNumber = GameData.singleTon().isInArena ? battleResult.contribution : battleResult.gold;
                goldLabel.GetComponent<NumberRoller>().rollNumber(0, pNumber, 1f);

            }
            else
            {
                goldSign.gameObject.SetActive(false);
                goldLabel.gameObject.SetActive(false);
            }
        }
    }

    private void playerExpEffect()
    {
        if (GuideMananger.Instance.isShowUpgradeLvTipView)
        {
            StartCoroutine("upgradeEffect");
        }
        else
        {
            prestigeBar.GetComponent<SliderController>().slideTo(expBarValue, 0.3f, 0f);
        }
    }

    /// <summary>
    /// Fills the bar to 1, plays the upgrade sound after 0.3 s, then slides the bar to the new
    /// level's fill.
    /// </summary>
    private IEnumerator upgradeEffect()
    {
        prestigeBar.GetComponent<SliderController>().slideTo(1f, 0.3f, 0f);
        yield return new WaitForSeconds(0.3f);
        GameData.singleTon().currentSoundMgr.playSystemSound(SystemSoundType.System_SkillUpgrade);
        prestigeBar.GetComponent<SliderController>().slideTo(expBarValue, 0.3f, 0f);
    }

    private void toRecruit()
    {
        PopViewManager.openView_HeroRecruit();
    }

    private void toEquipment()
    {
        PopViewManager.quickLinkToEquipment();
    }

    private void toSkill()
    {
        PopViewManager.quickLinkToSkill();
    }
}
