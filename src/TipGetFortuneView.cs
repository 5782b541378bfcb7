/*
 * Popup announcing a gained amount. It picks an icon sprite by fortune type, or shows the
 * challenge label instead of the icon for challenge time. It prints the amount abbreviated with a
 * leading plus, then plays a sound 0.1 seconds later.
 */
using UnityEngine;
using System.Collections;

public class TipGetFortuneView : BaseView
{
	public UISprite fortuneSprite;
	public UILabel fortuneLabel;
	public GameObject challengeLabel;
	public GameObject iconSprite;

	public void initTipGetFortuneView(FortuneType pFortuneType, int pFortune)
	{
		transform.localPosition = new Vector3(0, 0, -3500);
		
		// Types without a case here, including challengeTime, leave the sprite name unchanged.
		switch (pFortuneType) 
		{
		case FortuneType.money:
			fortuneSprite.spriteName = "button_yinbi";
			break;
		case FortuneType.gold:
			fortuneSprite.spriteName = "button_yuanbao";
			break;
		case FortuneType.order:
			fortuneSprite.spriteName = "button_lingpai";
			break;
		case FortuneType.energy:
			fortuneSprite.spriteName = "button_tili";
			break;
		case FortuneType.contribution:
			fortuneSprite.spriteName = "button_jungong";
			break;
		case FortuneType.sp:
			fortuneSprite.spriteName= "buttons_jinengdian";
			break;
		}
		
		if (pFortuneType == FortuneType.challengeTime)
		{
			challengeLabel.SetActive(true);
			iconSprite.SetActive(false);
		}
		else
		{
			challengeLabel.SetActive(false);
			iconSprite.SetActive(true);
		}
		fortuneLabel.text = "+" + NounMapper.getShortNumber(pFortune);
		
		// The sound waits 0.1 seconds, and the coroutine stops if this object is disabled or
		// destroyed first.
		StartCoroutine(delayPlayMusic());
	}
	private System.Collections.IEnumerator delayPlayMusic()
	{
		yield return new WaitForSeconds(0.1f);
		
		GameData.singleTon().currentSoundMgr.playSystemSound(SystemSoundType.System_OpenChest);
	}
}
