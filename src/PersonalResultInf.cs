/*
 * Per-hero result row. init records whether the hero leveled up and, when pShow is true, fills the
 * icon, name, exp gain, old and new level and computes the bar fill. playerExpEffect, called after
 * init, then either slides the bar or runs upgradeEffect.
 */
using UnityEngine;
using System.Collections;

public class PersonalResultInf : MonoBehaviour
{
    public Transform upgradeEffectTrans;

    public UISprite iconSprite;
    public UILabel nameLabel;
    public UILabel expLabel;
    public UISlider expBar;

    public GameObject levelUp;
    public UILabel oldLevelLabel;
    public UILabel newLevelLabel;

    private bool hasUpgrade;
    private float expBarValue;

    public void init(CharacterResult pCharacterR, int pExp, bool pShow)
    {
        // This is set even when pShow is false, so playerExpEffect still takes the upgrade path
        // for a hero whose row was not filled.
        hasUpgrade = (pCharacterR.oldLevel == pCharacterR.newLevel) ? false : true;

        levelUp.SetActive(false);

        if (pShow)
        {
            int tHeroID = GameData.singleTon().currentCharacterMgr.getCharacter(pCharacterR.characterID).heroID;
            HeroData tHeroData = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype, tHeroID);
            PlayerHero tPlayerHero = PlayerHeroData.getPlayerHeroData(GameData.singleTon().playerHeroData, tHeroID);

            iconSprite.atlas = ResourceLoader.loadAtlasByItemType(ItemType.hero);
            iconSprite.spriteName = tHeroData.imageName;

            nameLabel.text = GameData.singleTon().currentCharacterMgr.getNameByID(pCharacterR.characterID);
            nameLabel.color = NounMapper.getColorByQuality(tHeroData.quality);
            nameLabel.effectColor = UsefulMath.getColorByFactor(nameLabel.color, 0.8f);

            expLabel.text = "EXP + " + pExp;

            // The old level comes from the battle character and the new level from the result.
            oldLevelLabel.text = "LV." + (GameData.singleTon().currentCharacterMgr.getBattleCharacterByID(pCharacterR.characterID).level);
            newLevelLabel.text = "LV." + pCharacterR.newLevel;

            int exp = ExpPrototype.getExpByIDAndLevel(tHeroData.expID, tPlayerHero.heroLevel);

            // A zero requirement would divide by zero, so the bar stays empty. Otherwise 40 exp of
            // 200 gives 0.2.
            if (exp == 0)
            {
                expBarValue = 0f;
            }
            else
            {
                expBarValue = (float)tPlayerHero.exp / (float)exp;
            }
        }
    }

    public void playerExpEffect()
    {
        if (hasUpgrade)
        {
            StartCoroutine("upgradeEffect");
        }
        else
        {
            expBar.GetComponent<SliderController>().slideTo(expBarValue, 0.3f, 0f);
            levelUp.SetActive(false);
        }
    }

    /// <summary>
    /// Takes 0.3 s: the bar fills to 1, then the level-up marker, sound and effect appear and the
    /// bar slides back to the new level's fill.
    /// </summary>
    private IEnumerator upgradeEffect()
    {
        expBar.GetComponent<SliderController>().slideTo(1f, 0.3f, 0f);
        yield return new WaitForSeconds(0.3f);

        levelUp.SetActive(true);

        GameData.singleTon().currentSoundMgr.playSystemSound(SystemSoundType.System_SkillUpgrade);

        // The level-up effect is parented under upgradeEffectTrans with its local transform reset,
        // so it sits exactly at that anchor.
        GameObject tGo = (GameObject)Instantiate(Resources.Load("Effects/prefab/ui_eff/ui_eff_WuJiangShengJi/eff_WJSJ"));
        tGo.transform.parent = upgradeEffectTrans;
        tGo.transform.localPosition = Vector3.zero;
        tGo.transform.localRotation = Quaternion.identity;
        tGo.transform.localScale = Vector3.one;

        expBar.GetComponent<SliderController>().slideTo(expBarValue, 0.3f, 0f);
    }
}
