/*
 * Plays the camera sweep and attack animation, then halfway through the attack spawns an effect at
 * the target and plays the skill sound; damage to all sufferers waits for the effect's hurtEvent.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 张继 强力技
/// </summary>
public class Skill_100002 : Skill
{
	public override float execute(HeroBehavior tMaster)
	{   
		base.execute(tMaster);
		StartCoroutine(lethalAttackAction(0));	
		// The return is skillTime plus 0.5 s, and the camera pull starts 1 s earlier: a skillTime
		// of 3 returns 3.5 and pulls at 2.5.
		float tDelay = master.skillTime+.5f;
		StartCoroutine(delayPullCamera(tDelay-1.0f));
		return tDelay;	

	}

	IEnumerator lethalAttackAction(float delay)
	{
		yield return new WaitForSeconds(delay);
		float tDuration=playCameraAnimation();//技能动画播放时间
		yield return new WaitForSeconds(tDuration);
		// This local skillTime is the attack clip's length, separate from the master.skillTime
		// used in execute.
		float skillTime= master.playAnimation(master.attackAnimation,true);//攻击动画播放时间
		//sound
		GameData.singleTon().currentSoundMgr.playCharacterAttackSound(master.characterSound);
		yield return new WaitForSeconds(skillTime*.5f);
		//instance特效
		Vector3 tPos=GameData.singleTon().currentCharacterMgr.getTransformByID(master.targetID).position;
		Quaternion tRotation=Quaternion.identity;
		if (master.characterTag==1)
		{
			tRotation=Quaternion.Euler(0,0,0);
			
		}
		else
		{
			tRotation=Quaternion.Euler(0,180,0);
		}	
		GameObject tGO=Instantiate(Resources.Load("Skills/Skill_100002"),tPos,tRotation) as GameObject;
		tGO.transform.parent=GameData.singleTon().effectBox.transform;
		EffectManager tEffectMgr=tGO.GetComponent<EffectManager>();
		tEffectMgr.hurtEvent+=dropBlood;

		playSound();
	}
	
	void dropBlood()
	{
		foreach (BattleSufferer pSufferer in master.sufferers)
		{
			GameData.singleTon().currentCharacterMgr.makeCharacterHurt(pSufferer);
			
		}	
	}
}
