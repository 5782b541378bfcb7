/*
 * A reel that Update scrolls along y at speed while rolling, wrapping it to loop. stopRolling
 * hides the reel and shows the win or lose icon.
 */
using UnityEngine;

public class View_BanditCell : MonoBehaviour {

	public float speed;
	public float cellWidth;
	public UISprite[] spriteRewards1;
	public UISprite[] spriteRewards2;
	public Transform rewardReel;
	public UISprite spriteFinalReward;
	
	public string winIcon;
	public string loseIcon;
	
	private float yOffset;
	private bool isRolling;
	
	public void startRolling()
	{
		rewardReel.gameObject.SetActive(true);
		spriteFinalReward.transform.parent.gameObject.SetActive(false);
		
		yOffset = 0;
		rewardReel.localPosition = Vector3.zero;
		
		isRolling = true;
	}
	
	public void stopRolling(bool pIsWin)
	{
		isRolling = false;
		rewardReel.gameObject.SetActive(false);
		spriteFinalReward.transform.parent.gameObject.SetActive(true);
		spriteFinalReward.spriteName = pIsWin ? winIcon : loseIcon;
	}
	
	private void Update()
	{
		if (!isRolling) return;
		
		yOffset += Time.deltaTime * speed;
		
		// Wraps back one full strip once the offset passes half a cell beyond its end. With 5
		// sprites of width 100, it wraps at 550 back to 50.
		if (yOffset >= spriteRewards1.Length * cellWidth + cellWidth * 0.5f)
		{
			yOffset -= spriteRewards1.Length * cellWidth;
		}
		
		rewardReel.localPosition = new Vector3(0, yOffset, 0);
	}
}
