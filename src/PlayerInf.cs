/*
 * One side's battle info panel. init sets the name, the morale, the portrait and up to
 * heroIcons.Length hero icons, marks who acts first and starts delayShowParts to tween the panel
 * and icons in. Later calls update the HP bar, hide it, or mark a hero dead by slot index.
 */
using UnityEngine;
using System.Collections;

public class PlayerInf : MonoBehaviour
{ 
    public UILabel nameLabel;
    public UILabel moraleLabel;

    public UISprite spritePlayerIcon;
    public UISprite[] heroIcons;
    
    public SliderController hpBar;
    public GameObject[] deadSigns;
    public GameObject firstSign;

    public TweenPosition mainTweenPos;
    public TweenPosition[] iconTweenPoses;

    private int count;

    public void init(string pName, int pMorale, string[] pHeroIcons, bool isFirst)
    {
		Debugger.print("init PlayerInf !!!!!!!!!!!!!!!" + pName);
		
        count = pHeroIcons.Length;

        nameLabel.text = pName;
        
        // A morale of -1 means it is hidden, so "???" is shown.
        if (pMorale == -1)
        {
            moraleLabel.text = "???";
        }
        else
        {
            moraleLabel.text = pMorale.ToString();
        }

        spritePlayerIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.hero);
        // The first icon doubles as the portrait, so pHeroIcons needs at least one entry. An empty
        // name falls back to "icon_enemy_001".
        spritePlayerIcon.spriteName = pHeroIcons[0];
        if (spritePlayerIcon.spriteName.Length == 0)
        {
            spritePlayerIcon.spriteName = "icon_enemy_001";
        }

        // Slots beyond the given icons are hidden, so 3 icons with 5 slots hides slots 3 and 4.
        for (int i = 0; i < heroIcons.Length; i++)
        {
            if (i < pHeroIcons.Length)
            {
                heroIcons[i].gameObject.SetActive(true);

                heroIcons[i].atlas = ResourceLoader.loadAtlasByItemType(ItemType.hero);
                heroIcons[i].spriteName = pHeroIcons[i];

                if (heroIcons[i].spriteName.Length == 0)
                {
                    heroIcons[i].spriteName = "icon_enemy_001";
                }
            }
            else
            {
                heroIcons[i].gameObject.SetActive(false);
            }
        }

        firstSign.SetActive(isFirst);

        StartCoroutine(delayShowParts());
    }
    
    public void setHPBar(float pRatio)
    {
        hpBar.slideTo(pRatio, 0.3f, hpBar.GetComponent<UISlider>().sliderValue);
    }

    public void hideHpBar()
    {
        hpBar.gameObject.SetActive(false);
    }
    
    public void markHeroDead(int pIndex)
    {
        deadSigns[pIndex].SetActive(true);
    }

    /// <summary>
    /// After 1.6 s the panel tweens in, then each icon follows 0.06 s apart, so with 3 icons the
    /// last one starts at 1.78 s. iconTweenPoses needs at least count entries.
    /// </summary>
    private IEnumerator delayShowParts()
    {
        yield return new WaitForSeconds(1.6f);

        mainTweenPos.enabled = true;
        mainTweenPos.Play(true);

        for (int i = 0; i < count; i++ )
        {
            yield return new WaitForSeconds(0.06f);
            iconTweenPoses[i].enabled = true;
            iconTweenPoses[i].Play(true);
        }
    }
}
