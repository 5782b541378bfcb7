/*
 * Base for battle skills: execute caches the caster and both cameras, and subclasses must call it
 * before using playCameraAnimation, playSound or delayPullCamera. playCameraAnimation hands the
 * view to the SpecialCam camera, sweeps it around the caster for the length of the skill
 * animation, and schedules delayResetCamera to give the view back.
 */
using UnityEngine;
using System.Collections;

public class Skill : MonoBehaviour 
{
	public int skillID;
	protected HeroBehavior master;
	protected Camera effectCam;
	protected Camera mainCam;
	
	protected virtual float playCameraAnimation()
	{
		master.showMagic();
		master.showState(false);
		master.fixOutline(true);
		//技能动画播放时间，播放攻击动画
		float tDuration=master.playAnimation(master.skillAnimation,false);
		//sound
		GameData.singleTon().currentSoundMgr.playWeaponAttackSound(WeaponSoundType.ShowMagic);

		//镜头有x，z两个方向的发散
		Vector3 tCamOffset=master.originalPos+master.transform.forward*3+master.transform.right*3+Vector3.up*1.5f;//相机初始位置，距离英雄的距离x,z方向
		// Integer Random.Range excludes 9, so it returns 0 to 8; the five even values move the
		// camera to the caster's left, and the four odd ones keep it on the right.
		if (Random.Range(0,9)%2==0)//两个方向随机一个
		{
			tCamOffset=master.originalPos+master.transform.forward*3-master.transform.right*3+Vector3.up*1.5f;//相机初始位置，距离英雄的距离x,z方向
		}
		
		effectCam.transform.position=tCamOffset;
		//镜头最终位置 距离目标的距离 y方向
		Vector3 tFinalCamPos=master.originalPos+master.transform.forward*5+Vector3.up*5;//相机移动到的最终位置，距离目标的距离y方向
		effectCam.transform.LookAt(master.originalPos);//镜头一直对着英雄方向
		
		effectCam.depth=2;//技能摄像机置前
		effectCam.enabled=true;//技能摄像机启用
		mainCam.enabled=false;//主摄像机隐藏
		//移动镜头
		iTween.MoveTo(effectCam.gameObject,iTween.Hash("position",tFinalCamPos,"time",tDuration,"looktarget",master.originalPos+Vector3.up*1.5f,"easetype",iTween.EaseType.linear));

		//change cullingmask，的使人物front层独自显示在一个camera中。
		master.changeLayerTo(10);
		// 播放技能名称
		GameData.singleTon().currentSkillMgr.showSkillName(skillID);
		
		// The extra 0.1 s lets the reset run just after the animation; subclasses wait this same
		// value before continuing.
		float delayTime=tDuration+.1f;
		StartCoroutine(delayResetCamera(delayTime));
		return delayTime;
	}
	
	IEnumerator delayResetCamera(float pDelay)
	{
		yield return new WaitForSeconds(pDelay);		
		master.showState(true);
		master.fixOutline(false);
		
		effectCam.depth=-2;
		effectCam.enabled=false;
		mainCam.enabled=true;

		// Undoes the switch to layer 10 made during the sweep.
		master.changeLayerTo(9);//change layer back

		GameData.singleTon().currentGame.pushCamera();
	}

	//技能播放声音
	protected void playSound()
	{
		GameData.singleTon().currentSoundMgr.playSkillSound(skillID);
	}

	//执行技能
	public virtual float execute(HeroBehavior tMaster)
	{
		master=tMaster;
		effectCam=GameObject.Find("SpecialCam").camera;
		mainCam=Camera.main;
		return 0;
	}
	
	public IEnumerator delayPullCamera(float pDelay)
	{
		yield return new WaitForSeconds(pDelay);
		GameData.singleTon().currentGame.pullCamera();
	}

	/// <summary>
	/// Halts every coroutine on this component, including a pending camera reset or pull.
	/// </summary>
	public virtual void stop()
	{
		StopAllCoroutines();
	}
}
