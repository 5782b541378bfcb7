/*
 * Plays a monster's animations and its ranged attack. An attack plays the attack clip and returns
 * to the stay clip after the clip's length. It also plays a sound and spawns attackPrefab as a
 * child of attackTrans. dropBlood shows floating red text offset from the monster's position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MonsterBehavior : MonoBehaviour
{
	public CharacterSoundType characterSound;
	public WeaponSoundType weaponSound;

	public Transform attackTrans;
	public GameObject attackPrefab;
	public GameObject attackHitPrefab;
	public DropBlood dbCom;
	
	public string attackAnimation;
	public string stayAniamtion;
	public string beatenAnimation;
	public string dieAnimation;
	public Animation aniCom;
	
	/// <summary>
	/// Unlike the hero version, this returns nothing and expects aniCom to be assigned already.
	/// </summary>
	public void playAnimation(string pAnimationName,bool pRest = false)
	{
		aniCom.CrossFade(pAnimationName);
		float aniTime = aniCom[pAnimationName].length;
		if (pRest)
			StartCoroutine(delayRest(aniTime));
	}
	
	public void dropBlood(string pDropText)
	{
		// The text appears 4 units above and 4 units forward of the monster's local position.
		dbCom.drop(Camera.main, pDropText, transform.localPosition + new Vector3(0, 4, 4), 1.5f, Color.red);
	}
	
	IEnumerator delayRest(float pDelay)
	{
		yield return new WaitForSeconds(pDelay);
		aniCom.CrossFade(stayAniamtion);
	}
	
	public void attack()
	{
		playAnimation(attackAnimation, true);
		GameData.singleTon().currentSoundMgr.playSkillSound(100005);
		// The bullet is reset to zero local position and rotation, so it starts exactly at
		// attackTrans and takes its orientation.
		GameObject attackBullet = Instantiate(attackPrefab) as GameObject;
		attackBullet.transform.parent = attackTrans;
		attackBullet.transform.localPosition = Vector3.zero;
		attackBullet.transform.localRotation = Quaternion.identity;
	}
}
