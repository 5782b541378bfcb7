/*
 * Skill that plays the camera animation, then the master's attack animation and sound. At the
 * attack's midpoint it spawns the Skill_100102 effect at the point getVerticalPositionByTag
 * derives from the target. Every sufferer is hurt each time that effect raises hurtEvent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Skill_100102 : Skill
{
	public Skill_100102()
	{
		
	}

	public override float execute(HeroBehavior tMaster){
		base.execute(tMaster);
		StartCoroutine(lethalAttackAction(0));
		// Returned unchanged; for example, skillTime 3 returns 3 and passes 2 to delayPullCamera.
		float skillTime = master.skillTime;	
		StartCoroutine(delayPullCamera(skillTime-1));
		return skillTime;
	}
		
	private IEnumerator lethalAttackAction(float delay){
		yield return new WaitForSeconds(delay);
		float tDuration = playCameraAnimation();
		yield return new WaitForSeconds(tDuration);
		float skillTime = master.playAnimation(master.attackAnimation,true);
		GameData.singleTon().currentSoundMgr.playCharacterAttackSound(master.characterSound);
		yield return new WaitForSeconds(skillTime*0.5f);
		Vector3 tTargetPos = GameData.singleTon().currentCharacterMgr.getTransformByID(master.targetID).position;
		Vector3 tPos = GameData.singleTon().currentGame.getVerticalPositionByTag(master.characterTag,tTargetPos);
		Quaternion tQuaternion = Quaternion.identity;
		// Tag 0 is turned 180 degrees about Y; every other tag keeps the identity rotation.
		if (master.characterTag == 0)
		{
			tQuaternion = Quaternion.Euler(0,180,0);
		}
		GameObject tGO = (GameObject)Object.Instantiate(Resources.Load("Skills/Skill_100102") , tPos , tQuaternion);
		tGO.transform.parent = GameData.singleTon().effectBox.transform;
		EffectManager tEffectMgr = tGO.GetComponent<EffectManager>();
		// Hits follow the effect's hurtEvent, not this coroutine, so the prefab sets when damage
		// lands.
		tEffectMgr.hurtEvent  += dropBlood ;
		playSound();
	}

	private void dropBlood(){
		foreach (BattleSufferer tSufferer in master.sufferers)
		{	
			GameData.singleTon().currentCharacterMgr.makeCharacterHurt(tSufferer);
		}
	}
}
