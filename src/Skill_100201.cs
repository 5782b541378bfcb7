/*
 * Skill where the master vanishes while a sweep effect crosses the row. After the camera animation
 * and half the attack animation, a start effect plays at the master and the master is hidden. The
 * attack effect then spawns at the horizontal position for the master's order, every sufferer is
 * hurt after a fixed wait, and an end effect plays before the master is shown again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Skill_100201 : Skill
{
	public Skill_100201()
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
		// The start and end effects are not attached to effectBox, unlike the attack effect below.
		Object.Instantiate(Resources.Load("Skills/Skill_100201/hengsaoqianjun_start") , master.transform.position , Quaternion.identity); 
		yield return new WaitForSeconds(0.3f);
		master.showUp(false);
		yield return new WaitForSeconds(0.5f); 
		playSound();
		// The position comes from the master's order and tag rather than from any target, and the
		// attack effect keeps the identity rotation for both tags.
		AttackLocation tLocation = GameData.singleTon().currentGame.getLocaltionByOrder(master.order);
		Vector3 tPos = GameData.singleTon().currentGame.getHorizontalPositionByTag(master.characterTag,tLocation);
		GameObject aerolith = (GameObject)Object.Instantiate(Resources.Load("Skills/Skill_100201/hengsaoqianjun_attack") , tPos , Quaternion.identity); 
		aerolith.transform.parent = GameData.singleTon().effectBox.transform; 

		yield return new WaitForSeconds(0.4f);

		// All sufferers are hurt together 0.4 s after the attack effect spawns.
		foreach (BattleSufferer tSufferer in master.sufferers)
		{
			GameData.singleTon().currentCharacterMgr.makeCharacterHurt(tSufferer);
		}

		yield return new WaitForSeconds(0.5f);

		Object.Instantiate(Resources.Load("Skills/Skill_100201/hengsaoqianjun_end") , master.transform.position , Quaternion.identity); 
		yield return new WaitForSeconds(0.5f);
		// The master reappears 1.9 s after being hidden.
		master.showUp(true);
	}

}
