/*
 * Sets up one challenge entry for a wave. It spawns the model of the wave's first monster under
 * the given transform, shows the counts as "heroes VS monsters", and shows the key icon only when
 * hasRandomKey equals 1.
 */
using UnityEngine;

public class ChallengeBox : MonoBehaviour
{
	public UILabel labelVS;
	public UISprite keyIcon;

	public void configChallengeBox(WaveNPC pNPC, Transform pNPCTrans)
	{
		// Needs at least one monster in the wave.
		int tMonsterID = pNPC.monsters[0].monsterID;
		int tMonsterModelID = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype, tMonsterID).modelID;
		GameObject tHeroGO = ResourceLoader.loadCharacterModel(tMonsterModelID, false);
		tHeroGO.GetComponent<HeroStandBy>().init();
		// The local transform is reset after parenting so the model sits at the slot's origin with
		// unit scale.
		tHeroGO.transform.parent = pNPCTrans;
		tHeroGO.transform.localPosition = Vector3.zero;
		tHeroGO.transform.localRotation = Quaternion.identity;
		tHeroGO.transform.localScale = Vector3.one;

		labelVS.text = pNPC.heroNumber + " VS " + pNPC.monsterNumber;

		if(pNPC.hasRandomKey == 1)
		{
			keyIcon.gameObject.SetActive(true);
			keyIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.consumeItem);
			keyIcon.spriteName = pNPC.randomKey.keyIcon;
		}
		else
		{
			keyIcon.gameObject.SetActive(false);
		}
	}
}
