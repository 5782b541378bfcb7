/*
 * Plays one hero skill as a travelling effect. execute starts lethalAttackAction and returns a
 * fixed 3 seconds. The coroutine shows magic and plays the attack animation and sound. At half the
 * animation it spawns an attack effect at master.originalPos and slides it linearly to the target
 * over 0.5 s. It then spawns a hit effect there and applies damage directly.
 */
using UnityEngine;
using System.Collections;

public class Skill_100015 : Skill
{
	public Skill_100015()
	{
	}
	
	public override float execute(HeroBehavior tMaster)
	{
        base.execute(tMaster);
        StartCoroutine(lethalAttackAction(0));
        float time = 3f;
		return time;
	}

    IEnumerator lethalAttackAction(float delay)
    {
        master.showMagic();
        float skillTime = master.playAnimation(master.attackAnimation, true);
        GameData.singleTon().currentSoundMgr.playCharacterAttackSound(master.characterSound);
        yield return new WaitForSeconds(skillTime*0.5f);
        // The target position is read once here, so the slide ends where the target stood at this
        // moment.
        Vector3 tPos = GameData.singleTon().currentCharacterMgr.getTransformByID(master.targetID).position;
        Quaternion tRotation = Quaternion.identity;
        if (master.characterTag == 1)
        {
            tRotation = Quaternion.Euler(0, 0, 0);
        }
        else
        {
            tRotation = Quaternion.Euler(0, 180, 0);
        }
        GameObject tGO=(GameObject)Instantiate(Resources.Load("Skills/Skill_100015/banyuezhan_attack"),master.originalPos,tRotation);
        tGO.transform.parent = GameData.singleTon().effectBox.transform;
        playSound();
        iTween.MoveTo(tGO, iTween.Hash("position", tPos, "time", 0.5f, "easeType", iTween.EaseType.linear));
        // This wait matches the 0.5 s MoveTo time, so the hit appears as the attack effect
        // arrives.
        yield return new WaitForSeconds(0.5f);
        tGO = (GameObject)Instantiate(Resources.Load("Skills/Skill_100015/banyuezhan_hit"), tPos, tRotation);

        // Damage comes from this direct call rather than an effect event.
        dropBlood();
      
    }
    void dropBlood()
    {
        foreach (BattleSufferer ss in master.sufferers) {
            GameData.singleTon().currentCharacterMgr.makeCharacterHurt(ss);
        }
	}

	
}
