/*
 * Shows a skill's name banner by instantiating its prefab under rightTrans and turning on
 * skillNameCam for two seconds.
 */
using UnityEngine;
using System.Collections;

public class SkillManager : MonoBehaviour 
{
	public Camera skillNameCam;
	public Transform leftTrans; //无用
	public Transform rightTrans;

	public void showSkillName(int pSkillID)
	{
		// 因需要记录技能的英文名，所以不用读excel的中文名
		object skillName=Resources.Load("SkillNames/SkillName_"+pSkillID);
		
		// Skills without a name prefab show nothing and leave the camera as it was; each shown
		// name starts its own timer, so the first to expire turns the camera off.
		if (skillName!=null)
		{
			Debug.LogWarning("!!!!!!:"+skillName);
			skillNameCam.enabled=true;
			GameObject tNameGO=Instantiate(skillName as GameObject) as GameObject;
			tNameGO.transform.parent=rightTrans;
			tNameGO.transform.localPosition=Vector3.zero;
			tNameGO.transform.localScale=Vector3.one;
			tNameGO.transform.localRotation=Quaternion.identity;

			StartCoroutine(delayDisableSkillNameCam());
		}

	}
	
	public void enableSkillNameCamera(bool pEnabled)
	{
		skillNameCam.enabled=pEnabled;
	}
	
	private IEnumerator delayDisableSkillNameCam()
	{
		yield return new WaitForSeconds(2);
		skillNameCam.enabled=false;
	}
}
