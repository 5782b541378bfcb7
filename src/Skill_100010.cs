/*
 * Plays one hero skill. execute starts lethalAttackAction and returns a duration immediately. The
 * coroutine plays a camera animation, waits its length, then plays the attack animation and sound.
 * At half that animation it spawns the Skills/Skill_100010 effect at the target. Damage comes
 * through the effect's hurtEvent calling dropBlood.
 */
using UnityEngine;
using System.Collections;

public class Skill_100010 : Skill
{
	
	public Skill_100010()
	{
	}
	
	public override float execute(HeroBehavior tMaster)
	{
        base.execute(tMaster);
        StartCoroutine(lethalAttackAction(0));
        // Example: a skillTime of 2.5 returns 3.5 and passes 2.5 to delayPullCamera. The camera
        // animation's duration is not added.
        float time = master.skillTime + 1.0f;
        StartCoroutine(delayPullCamera(time - 1));
		return time;
	}

    IEnumerator lethalAttackAction(float delay)
    {
        yield return new WaitForSeconds(delay);
        float tDuration=playCameraAnimation();
        yield return new WaitForSeconds(tDuration);
        float skillTime = master.playAnimation(master.attackAnimation, true);
        GameData.singleTon().currentSoundMgr.playCharacterAttackSound(master.characterSound);
        yield return new WaitForSeconds(skillTime*0.5f);
        Vector3 tPos = GameData.singleTon().currentCharacterMgr.getTransformByID(master.targetID).position;
        Quaternion tRotation = Quaternion.identity;
        // Tag 1 leaves the effect unrotated; any other tag turns it 180° about Y.
        if (master.characterTag == 1)
        {
            tRotation = Quaternion.Euler(0, 0, 0);
        }
        else
        {
            tRotation = Quaternion.Euler(0, 180, 0);
        }
        GameObject tGO=(GameObject)Instantiate(Resources.Load("Skills/Skill_100010"),tPos,tRotation);
        tGO.transform.parent = GameData.singleTon().effectBox.transform;
        EffectManager tEffectMgr=tGO.GetComponent<EffectManager>();
        tEffectMgr.hurtEvent+=new EventWithNoArgs(dropBlood);
        playSound();
        
    }
    void dropBlood()
    {
        // Runs on each hurtEvent raise; no sufferers means no damage.
        foreach (BattleSufferer ss in master.sufferers) {
            GameData.singleTon().currentCharacterMgr.makeCharacterHurt(ss);
        }
	}

	
}
