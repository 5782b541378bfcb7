/*
 * Skill that hits its targets one after another, using a random choice among three Skill_100303
 * effects. After the camera animation and half the attack animation, the primary target is hit
 * first. Each remaining sufferer then follows 0.5 s apart. The same flow appears in Skill_100301
 * and Skill_100302, which differ only in their prefab paths.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Skill_100303 : Skill
{
	public Skill_100303()
	{
		
	}
		
	public override float execute(HeroBehavior tMaster){
		base.execute(tMaster);
		StartCoroutine(lethalAttackAction(0));
		// For example, skillTime 4 returns 5 and passes 4 to delayPullCamera.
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
		playSound();
		// The first effect is placed at the target's transform, looked up by targetID.
		Vector3 tPos = GameData.singleTon().currentCharacterMgr.getTransformByID(master.targetID).position;
		GameObject tGO = (GameObject)Object.Instantiate(Resources.Load(getRandomPrefabName()) , tPos , Quaternion.identity ); 
		// getTargetSufferer supplies the matching sufferer entry, or default(BattleSufferer) if
		// targetID is absent from the list.
		GameData.singleTon().currentCharacterMgr.makeCharacterHurt(getTargetSufferer());
		tGO.transform.parent = GameData.singleTon().effectBox.transform;
		yield return new WaitForSeconds(0.5f);
		foreach (BattleSufferer tSufferer in master.sufferers)
		{
			// Skipping targetID stops the primary target from being hit twice.
			if (tSufferer.suffererID != master.targetID)
			{
				tPos = GameData.singleTon().currentCharacterMgr.getTransformByID(tSufferer.suffererID).position;
				tGO = (GameObject)Object.Instantiate(Resources.Load(getRandomPrefabName()) , tPos , Quaternion.identity ); 
				GameData.singleTon().currentCharacterMgr.makeCharacterHurt(tSufferer);
				tGO.transform.parent = GameData.singleTon().effectBox.transform;
				yield return new WaitForSeconds(0.5f);
			}
		}
	}
	private string getRandomPrefabName(){
		// The upper bound 200 is exclusive, so suffixes 1 and 2 each come from 67 values and
		// suffix 3 from 66; for example, 0 gives num 1.
		int tRandomNum = Random.Range(0,200);
		int num = tRandomNum%3 + 1;
		return "Skills/Skill_100303/yipushihan_0" + num;
	}
	/// <summary>
	/// Returns the first entry with suffererID equal to targetID, or default(BattleSufferer) if
	/// none matches.
	/// </summary>
	private BattleSufferer getTargetSufferer(){
		foreach (BattleSufferer tSufferer in master.sufferers)
		{
			if (tSufferer.suffererID == master.targetID)
			{
				return tSufferer;
			}
		}
		return default(BattleSufferer);
	}
}
