/*
 * Shows the fire effect and plays the fight-start sound when showFire runs.
 */
using UnityEngine;

public class StartFighting : MonoBehaviour {
	public GameObject fireEffect;

	private void showFire()
	{
		fireEffect.SetActive(true);
		GameData.singleTon().currentSoundMgr.playGameSound(GameSoundType.Game_Fight);
	}
}
