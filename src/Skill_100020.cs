/*
 * Skill that plays the master's attack animation and sound, then halfway through that animation
 * spawns the Skill_100020 effect at the target and hurts every sufferer each time the effect
 * raises hurtEvent. It calls showMagic first, plays no camera animation, and reports a fixed 4
 * from execute.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Skill_100020 : Skill
{
	public Skill_100020()
	{
		
	}

	public override float execute(HeroBehavior tMaster){
		base.execute(tMaster);
		StartCoroutine(lethalAttackAction(0));
		// Fixed value, independent of master.skillTime.
		return 4;
	}

	private IEnumerator lethalAttackAction(float delay){
		master.showMagic();
		float skillTime = master.playAnimation(master.attackAnimation,true);
		GameData.singleTon().currentSoundMgr.playCharacterAttackSound(master.characterSound);
		// playAnimation's return is used as the animation length, so the effect appears at its
		// midpoint.
		yield return new WaitForSeconds(skillTime*0.5f);
		Vector3 tPos = GameData.singleTon().currentCharacterMgr.getTransformByID(master.targetID).position;
		Quaternion tRotation = Quaternion.identity;
		// Tag 1 keeps the identity rotation; any other tag turns the effect 180 degrees about Y.
		if (master.characterTag == 1)
		{
			tRotation = Quaternion.Euler(0,0,0);
		}
		else
		{
			tRotation = Quaternion.Euler(0,180,0);
		}
		GameObject tGO = (GameObject)Object.Instantiate(Resources.Load("Skills/Skill_100020") , tPos , tRotation);
		tGO.transform.parent = GameData.singleTon().effectBox.transform;
		EffectManager tEffectMgr = tGO.GetComponent<EffectManager>();
		// Damage follows the effect's hurtEvent rather than its spawn, so the prefab sets when
		// hits land.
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
