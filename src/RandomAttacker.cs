/*
 * Plays one scripted attack by a hero and then destroys that hero. startAttack picks a target
 * point, a 30% chance of using a skill and one skill ID from the fixed list. The coroutine then
 * moves the hero, plays a plain or skill attack, and destroys the hero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RandomAttacker : MonoBehaviour
{
	private Transform targetTrans;
	private Vector3 targetPos;
	private HeroBehavior master;
	private bool useSkill;
	private int usedSkillID;

	private int[] alternatedSkillIDs = new int[]{100001, 100002, 100003, 100004, 100005, 100006, 100007, 
												100008, 100009, 100010, 100011, 100012, 100021, 100401, 100402, 100403, 100404};

	public void startAttack(HeroBehavior pHero, Transform pTargetTrans)
	{
		master = pHero;
		targetTrans = pTargetTrans;
		
		float tX = 0;
		
		// The x offset of 0 to 5 units leans toward the side of x = 0 the attacker stands on, and
		// the y coordinate is flattened to 0.
		if(transform.position.x > 0)
		{
			tX = pTargetTrans.position.x + Random.Range(0f, 5f);
		}
		else
		{
			tX = pTargetTrans.position.x + Random.Range(-5f, 0f);
		}
		targetPos = new Vector3(tX, 0, pTargetTrans.position.z);

		// A float in [0, 1000) below 300 gives roughly a 30% chance.
		useSkill = Random.Range(0f, 1000f) < 300f;
		// The integer range excludes 10000. For example, 9999 % 17 gives index 3.
		int tRandomIndex = Random.Range(0, 10000) % alternatedSkillIDs.Length;
		usedSkillID = alternatedSkillIDs[tRandomIndex];

		StartCoroutine("attackLogic");
	}

	private IEnumerator attackLogic()
	{
		// A skill stops 15 units short of the point and a plain attack stops 2 units short. Speed
		// is distance over time, so a 30-unit skill approach moves at 30 per second and takes
		// about 1 s.
		float tDistanceDelta = useSkill ? 15 : 2;
		float tMoveTime = useSkill ? 1.0f : 2.0f;
		float tDistance = (Vector3.Distance(targetPos - master.transform.forward * tDistanceDelta, master.transform.localPosition));
		float moveTime = master.moveTo(targetPos, targetPos - master.transform.forward * tDistanceDelta, tDistance / tMoveTime);
		
		yield return new WaitForSeconds(moveTime);
		
		if(useSkill)
		{
			float skillTime = master.playAnimation(master.attackAnimation, true);
			master.showMagic();
			GameData.singleTon().currentSoundMgr.playCharacterAttackSound(master.characterSound);
			// The skill effect spawns halfway through the animation, and the remaining half is
			// waited out afterward.
			yield return new WaitForSeconds(skillTime * 0.5f);
			Debug.LogWarning("Skill--->" + usedSkillID + ":::" + NounMapper.getSkillNameByID(usedSkillID));
			GameObject tGO = GameObject.Instantiate(Resources.Load("Skills/" + NounMapper.getSkillNameByID(usedSkillID))) as GameObject;
			// The effect is parented to the target first and then placed at the world target
			// point.
			tGO.transform.parent = targetTrans;
			tGO.transform.position = targetPos;
			tGO.transform.localRotation = Quaternion.identity;
			GameData.singleTon().currentSoundMgr.playSkillSound(usedSkillID);
			yield return new WaitForSeconds(skillTime * 0.5f);
		}
		else
		{
			float attackTime = master.playAnimation(master.attackAnimation, false);
			GameData.singleTon().currentSoundMgr.playCharacterAttackSound(master.characterSound);
			GameData.singleTon().currentSoundMgr.playWeaponAttackSound(master.weaponSound);
			master.showTrail();
			yield return new WaitForSeconds(attackTime);
		}
		
		// The hero is destroyed once the attack ends, so each attacker is used only once.
		master.stopEverything();
		Destroy(master.gameObject);
	}
}
