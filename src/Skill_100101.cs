/*
 * Skill that, after the camera animation and half the attack animation, spawns a start effect at
 * the master and two effects at the point getVerticalPositionByTag derives from the target. It
 * then builds a copy of the master's model inside the second of those effects. The copy holds the
 * attack pose, with each visible body switched to one material and set to fade out. 0.4 s later
 * each sufferer is hurt and gets a hit effect at its own position, with the timing set by this
 * coroutine rather than by an effect event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Skill_100101 : Skill
{
	public Skill_100101()
	{
		
	}

	public override float execute(HeroBehavior tMaster){
		base.execute(tMaster);
		StartCoroutine(lethalAttackAction(0));
		// For example, skillTime 3 returns 4, and delayPullCamera is passed 3.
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
		GameObject tGO = (GameObject)Object.Instantiate(Resources.Load("Skills/Skill_100101/fenshenzhan_start") , master.transform.position , Quaternion.identity);
		tGO.transform.parent = GameData.singleTon().effectBox.transform;
		Vector3 tTargetPos = GameData.singleTon().currentCharacterMgr.getTransformByID(master.targetID).position;
		Vector3 tPos = GameData.singleTon().currentGame.getVerticalPositionByTag(master.characterTag,tTargetPos);
		Quaternion tQuaternion = Quaternion.identity;
		// Tag 0 is turned 180 degrees about Y and every other tag keeps the identity rotation;
		// both effects below share this rotation and position.
		if (master.characterTag == 0)
		{
			tQuaternion = Quaternion.Euler(0,180,0);
		}
		tGO = (GameObject)Object.Instantiate(Resources.Load("Skills/Skill_100101/fenshenzhan") , tPos , tQuaternion);
		tGO.transform.parent = GameData.singleTon().effectBox.transform;
		tGO = (GameObject)Object.Instantiate(Resources.Load("Skills/Skill_100101/feshenzhan_shadow_position") , tPos , tQuaternion);
		tGO.transform.parent = GameData.singleTon().effectBox.transform;

		int modelID = master.modelID;
		// A new instance of the master's model, set up with init() before any of its components
		// are used.
		GameObject tHeroGO = ResourceLoader.loadCharacterModel(modelID,true);	
		HeroBehavior tCopyHero = tHeroGO.GetComponent<HeroBehavior>();
		tCopyHero.init();
		ScaleTo tScaleTo = tCopyHero.gameObject.AddComponent<ScaleTo>();
		tScaleTo.startScale(Vector3.one*5 , 2);
		// tGO now holds the last spawned effect, so the copy hangs from that effect's StandIn
		// transform; zeroing its local position and rotation makes it sit exactly on that
		// transform.
		tCopyHero.transform.parent = tGO.GetComponent<StandIn>().standInTransform;
		tCopyHero.transform.localPosition = Vector3.zero;
		tCopyHero.transform.localRotation = Quaternion.identity;
		// The AnimationController, when present, is switched off so that only the attack animation
		// played next drives the copy.
		if (tCopyHero.aniCom.GetComponent<AnimationController>() != null)
		{
			tCopyHero.aniCom.GetComponent<AnimationController>().enabled = false;
		}	
		tCopyHero.playAnimation(tCopyHero.attackAnimation,false);
		List<Renderer> tBodies = tCopyHero.getBodies();
		foreach(Renderer tRenderer in tBodies)
		{
			// Renderers named shadowObject are hidden, and every other renderer is forced visible.
			if (tRenderer.name.Equals("shadowObject"))
			{
				tRenderer.enabled = false;
			}
			else
			{
				Debugger.print("get one body !!!!!!!!!!!!!!!!!!!!!!");
				tRenderer.enabled = true;
				// The new array is the same length as the renderer's own material list, so each
				// material slot receives shadow_mat.
				int tMatCount = tRenderer.materials.Length;
				Material[] tMaterials = new Material[tMatCount];
				for(int i = 0 ; i < tMatCount; i ++)
				{
					tMaterials[i] = (Material)Resources.Load("Effects/materials/shadow_mat");
				}
				tRenderer.materials = tMaterials;
				// Each body's alpha fades from 1 to 0 over 0.5 s, with true and 1.3 s passed to
				// excuteAfterTime.
				TintColorFader tFader = tRenderer.gameObject.AddComponent<TintColorFader>();
				tFader.startAlpha = 1;
				tFader.endAlpha = 0;
				tFader.fadeTime = 0.5f;
				tFader.excuteAfterTime(true,1.3f);
			}
		}

		// Gap between the copy appearing and the hits landing.
		yield return new WaitForSeconds(0.4f);

		// An empty sufferers list ends the skill with no damage and no hit effects.
		foreach (BattleSufferer tSufferer in master.sufferers)
		{
			GameData.singleTon().currentCharacterMgr.makeCharacterHurt(tSufferer);
			tPos = GameData.singleTon().currentCharacterMgr.getTransformByID(tSufferer.suffererID).position;
			tGO = (GameObject)Object.Instantiate(Resources.Load("Skills/Skill_100101/fenshenzhan_hit") , tPos , Quaternion.identity);
			tGO.transform.parent = GameData.singleTon().effectBox.transform;
		}
	}

}
