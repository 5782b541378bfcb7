/*
 * Skill in which the master vanishes and reappears. After the camera animation and half the attack
 * animation, a start effect plays at the master, the master is hidden, and an attack effect spawns
 * at the target's vertical position. Every sufferer is then hurt, an end effect plays at the
 * master, and the master is shown again. Damage is timed by fixed waits in the coroutine rather
 * than by an effect event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Skill_100104 : Skill
{
	public Skill_100104()
	{
		
	}

	public override float execute(HeroBehavior tMaster){
		base.execute(tMaster);
		StartCoroutine(lethalAttackAction(0));
		// For example, skillTime 3 returns 4 and passes 3 to delayPullCamera.
		float skillTime = master.skillTime + 1;	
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
		GameObject tGO = (GameObject)Object.Instantiate(Resources.Load("Skills/Skill_100104/changquzhiru_start") , master.transform.position , Quaternion.identity);
		tGO.transform.parent = GameData.singleTon().effectBox.transform;
		yield return new WaitForSeconds(0.3f);
		// The master is hidden 0.3 s after the start effect and stays hidden for 0.5 + 0.4 + 0.5 +
		// 0.5 = 1.9 s.
		master.showUp(false);
		yield return new WaitForSeconds(0.5f); 
		playSound();
		Vector3 tTargetPos = GameData.singleTon().currentCharacterMgr.getTransformByID(master.targetID).position;
		Vector3 tPos = GameData.singleTon().currentGame.getVerticalPositionByTag(master.characterTag,tTargetPos);
		Quaternion tQuaternion = Quaternion.identity;
		// Tag 0 is turned 180 degrees about Y; other tags keep the identity rotation.
		if (master.characterTag == 0)
		{
			tQuaternion = Quaternion.Euler(0,180,0);
		}
		tGO = (GameObject)Object.Instantiate(Resources.Load("Skills/Skill_100104/changquzhiru_attack") , tPos , tQuaternion);
		tGO.transform.parent = GameData.singleTon().effectBox.transform;

		yield return new WaitForSeconds(0.4f);

		// Damage lands 0.4 s after the attack effect spawns, which is 1.2 s after the start
		// effect.
		foreach (BattleSufferer tSufferer in master.sufferers)
		{
			GameData.singleTon().currentCharacterMgr.makeCharacterHurt(tSufferer);
		}

		yield return new WaitForSeconds(0.5f);

		// The end effect is placed at the master's current position, which is where it stood
		// before being hidden.
		tGO = (GameObject)Object.Instantiate(Resources.Load("Skills/Skill_100104/changquzhiru_end") , master.transform.position , Quaternion.identity);
		tGO.transform.parent = GameData.singleTon().effectBox.transform;
		yield return new WaitForSeconds(0.5f);
		// Reached 2.2 s after the start effect; showUp(false) earlier depends on this call to make
		// the master visible again.
		master.showUp(true);

	}
}
