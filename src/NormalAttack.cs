/*
 * Runs a melee attack as a coroutine: dash to the target, play the attack, apply damage halfway
 * through the swing, then return and rest.
 */
using UnityEngine;
using System.Collections;

public class NormalAttack : Skill 
{
	public override float execute (HeroBehavior tMaster)
	{
		base.execute (tMaster);

		StartCoroutine(normalAttackAction(0));
		// The returned duration is estimated from the clip length at call time, before the
		// coroutine has moved the attacker.
		if (master.nextAttackerID==master.targetID)
		{
			return tMaster.aniCom[master.attackAnimation].length+1.8f;
		}
		else
		{
			return tMaster.aniCom[master.attackAnimation].length+1.0f;
		}
	}
	
	IEnumerator normalAttackAction(float delay)
	{
		Transform tHero=master.transform;
		Transform tTarget=GameData.singleTon().currentCharacterMgr.getTransformByID(master.targetID);

		yield return new WaitForSeconds(delay);

		// Stops 2 units short of the target, measured back along the attacker's own facing, then
		// waits the travel time moveTo reports.
		float tmoveTime = master.moveTo(tTarget.position,tTarget.position-tHero.forward*2, 20);//移动时间
		
		yield return new WaitForSeconds(tmoveTime);

		float tAttackTime= master.playAnimation(master.attackAnimation,false);//攻击动画播放时间

		GameData.singleTon().currentSoundMgr.playCharacterAttackSound(master.characterSound);
		GameData.singleTon().currentSoundMgr.playWeaponAttackSound(master.weaponSound);
		master.showTrail();
		yield return new WaitForSeconds(tAttackTime/2);

		//当攻击动作进行到一半时，让被攻击者出现伤害数字和掉血进度
		
		BattleSufferer tSufferer = master.sufferers[0];
		// Only the first sufferer is hurt, at the midpoint of the swing; the weapon sound plays
		// again as the impact.
		GameData.singleTon().currentCharacterMgr.makeCharacterHurt(tSufferer);
		GameData.singleTon().currentSoundMgr.playWeaponAttackSound(master.weaponSound);

		yield return new WaitForSeconds(tAttackTime/2);

		float backTime = master.moveTo(master.originalPos, master.originalPos, 20);//后退时间
		
		yield return new WaitForSeconds(backTime);
		
		// Runs only after the return move has finished.
		master.rest();//攻击动作完全结束，自身状态变为rest
	}
}
