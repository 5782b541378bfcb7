/*
 * Plays one hero skill. A coroutine runs the camera move, then the hero's attack animation and
 * sound. Halfway through that animation it spawns the Skills/Skill_100404 resource under
 * effectBox, and each time that effect's hurtEvent fires, dropBlood hurts every sufferer of
 * master.
 */
using UnityEngine;
using System.Collections;

public class Skill_100404 : Skill {
	public Skill_100404() {
	}

	public override float execute(HeroBehavior tMaster) {
		base.execute(tMaster);
		
		StartCoroutine(lethalAttackAction(0f));
		
		// The return is one second past master.skillTime, and the camera pull starts at
		// master.skillTime: skillTime 2 returns 3 and pulls at 2 seconds.
		float pSkillTime = master.skillTime + 1f;
		
		StartCoroutine(delayPullCamera(pSkillTime-1));
		
		return pSkillTime;
	}
	
	private IEnumerator lethalAttackAction(float delay) {
		yield return new WaitForSeconds(delay);
		
		float duration = playCameraAnimation();
		
		yield return new WaitForSeconds(duration);
		
		float skillTime = master.playAnimation(master.attackAnimation,true);
		GameData.singleTon().currentSoundMgr.playCharacterAttackSound( master.characterSound );
		
		yield return new WaitForSeconds(skillTime*0.5f);
		
		Vector3 pos = GameData.singleTon().currentGame.getHorizontalPositionByTag(master.characterTag,AttackLocation.center);
		Quaternion rotation = Quaternion.identity;
		
		// The player side keeps the prefab's own facing, and the other side turns it 180 degrees
		// about Y.
		if(master.characterTag == (int)CharacterTag.hero) rotation = Quaternion.Euler(0,0,0);
		else rotation = Quaternion.Euler(0,180,0);
		
		GameObject go = (GameObject)Instantiate(Resources.Load("Skills/Skill_100404"), pos, rotation);
		go.transform.parent = GameData.singleTon().effectBox.transform;
		
		EffectManager effectMgr = go.GetComponent<EffectManager>();
		
		effectMgr.hurtEvent += dropBlood;
		
		playSound();
	}
	
	private void dropBlood() {
		foreach (BattleSufferer sufferer in master.sufferers) {
			GameData.singleTon().currentCharacterMgr.makeCharacterHurt(sufferer);
		}
	}
}
