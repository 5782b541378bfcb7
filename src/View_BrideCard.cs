/*
 * Card that stores its index and a per-unit gold amount and shows a normal or trick mask. It
 * displays the amount times a multiplier, reveals a sprite by enabling two scale tweens, and
 * reports its index through chooseEvent.
 */
using UnityEngine;

public class View_BrideCard : MonoBehaviour
{
    public event EventWithInt chooseEvent;

    public UISprite spriteBride;
    public TweenScale maskTween;
    public TweenScale brideTween;
    public UILabel labelTrickGold;
    public GameObject normalMask;
    public GameObject trickMask;

    private int index;
    private int trickGold;

    public void initView_BrideCard(int pIndex, bool pIsTrick = false, int pTrickGold = 0)
    {
        index = pIndex;

        normalMask.SetActive(!pIsTrick);
        trickMask.SetActive(pIsTrick);

        trickGold = pTrickGold;

        setTrickNumber(1);
    }

    public void setTrickNumber(int pNumber)
    {
        // For example, trickGold 20 with pNumber 3 shows 60; init uses 1.
        labelTrickGold.text = (trickGold * pNumber).ToString();
    }

    public void open(string pName)
    {
        spriteBride.spriteName = pName;

        maskTween.enabled = true;
        brideTween.enabled = true;
    }

    private void choose()
    {
        if (chooseEvent != null)
        {
            chooseEvent(index);
        }
    }
}
