/*
 * Drives one level marker on the chapter map: lock and reward-box markers, idle animation, star
 * and name visuals. configLevelElement must run first, because it caches the animation, the box
 * renderer and the lock mesh that setActive and updateBoxState use. A box shows while any star
 * task of the chapter at index has been passed but not taken. chooseMe raises readyEvent with
 * index when the level is unlocked, and delaySendEvent raises clickEvent after a delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelElement : MonoBehaviour
{
	public bool Actbool;
	public Transform brushTrans;
	public Transform effectTrans;
	public GameObject choosedSign;
	public Renderer wordPic;

	private int index;
	private bool isLevelEnable;

	// level active:
	private Animation animationCom;
	private List<Renderer> renderers;
	private StageStarSign stageStarSign;
	private GameObject lockSign;
	private GameObject boxSign;
	private string normalAnimation = "level_normal";
	private string activeAnimation = "level_active";
	/// <summary>
	/// Restarts the idle animation with a random speed of 0.8 to 1.2 and a random start point of
	/// 0.3 to 0.7, but only for unlocked levels.
	/// </summary>
	void OnEnable ()
	{
		if (isLevelEnable) {
			if (animationCom == null) {
				animationCom = GetComponentInChildren<Animation>();
			}
			animationCom[normalAnimation].normalizedSpeed = Random.Range(0.8f, 1.2f);
			animationCom[normalAnimation].normalizedTime = Random.Range(0.3f, 0.7f);
			animationCom.Play(normalAnimation);
		}

	}

	public event EventWithInt readyEvent;

	public event EventWithInt clickEvent;

	public void chooseMe ()
	{
		// Locked levels ignore the tap; the click sound plays only when readyEvent has
		// subscribers.
		if (!isLevelEnable) {
			return;
		}

		if (readyEvent != null) {
			//Sound
			GameData.singleTon().currentSoundMgr.playSystemSound(SystemSoundType.System_ClickButton);
			readyEvent(index);
		}
	}

	/// <summary>
	/// Coroutine that restarts the idle animation after pDelay seconds, then raises clickEvent with
	/// index.
	/// </summary>
	IEnumerator delaySendEvent(float pDelay){
		yield return new WaitForSeconds(pDelay);
		animationCom[normalAnimation].normalizedSpeed = Random.Range(0.8f, 1.2f);
		animationCom[normalAnimation].normalizedTime = Random.Range(0.3f, 0.7f);
		animationCom.Play(normalAnimation);
		if (clickEvent != null) {
			clickEvent(index);
		}
	}

	public void configLevelElement (int pIndex, bool pActive, bool pShowName = false, bool pShowStar = false)
	{
		// Renderers named "box" are split off and hidden; all others go into renderers.
		animationCom = GetComponentInChildren<Animation> ();
		renderers = new List<Renderer>();
		foreach (Renderer item in GetComponentsInChildren<Renderer>()) {
			if(item.name.Equals("box")){
				boxSign = item.gameObject;
				boxSign.SetActive(false);
			} else {
				renderers.Add(item);
			}
		}
		index = pIndex;
		Transform mTempParent = GetComponentInChildren<Collider> ().transform;
		// The lock mesh is placed under the first child collider's transform, offset 0.3 on local
		// z.
		lockSign = Instantiate (Resources.Load ("Others/clock_mesh")) as GameObject;
		lockSign.transform.parent = mTempParent;
		lockSign.transform.localPosition = new Vector3 (0, 0, 0.3f);
		// index doubles as the position in stagePrototype.chapters.
		List<TaskData> tmpList =TaskPrototype.getStarTaskOfChapter(GameData.singleTon().stagePrototype.chapters[index].chapterID);
		foreach (TaskData item in tmpList) {
			if(PlayerTaskData.isTaskPassed(item.taskID) && !PlayerTaskData.isTaskTaken(item.taskID)){
				if(boxSign != null)
					boxSign.SetActive(true);
				break;
			}
		}

		// Runs after lockSign exists, since setActive toggles it.
		setActive (pActive);

		if(pShowName){
			setImagesAlpha(1);
		}else{
			setImagesAlpha(0);
		}

		showStar (pShowStar);
	}

	public void showStar (bool pShow)
	{
		// Looked up lazily and cached; without a StageStarSign child, nothing happens.
		if (stageStarSign == null) {
			stageStarSign = GetComponentInChildren<StageStarSign>();
		}
		if (stageStarSign != null) {
			stageStarSign.gameObject.SetActive(pShow);
		}
	}

	public void updateBoxState(){
		if(boxSign == null){
			return;
		}
		boxSign.SetActive (false);
		// Hides the box first, then shows it again if any star task is passed but not taken.
		List<TaskData> tmpList =TaskPrototype.getStarTaskOfChapter(GameData.singleTon().stagePrototype.chapters[index].chapterID);
		foreach (TaskData item in tmpList) {
			if(PlayerTaskData.isTaskPassed(item.taskID) && !PlayerTaskData.isTaskTaken(item.taskID)){
				boxSign.SetActive(true);
				break;
			}
		}
	}

	// set level element active or not
	public void setActive (bool pActive)
	{
		// Locks by showing lockSign; unlocking restarts the idle animation at a random speed and
		// phase.
		isLevelEnable = pActive;
		lockSign.SetActive (!isLevelEnable);
		if (isLevelEnable) {
			animationCom[normalAnimation].normalizedSpeed = Random.Range(0.8f, 1.2f);
			animationCom[normalAnimation].normalizedTime = Random.Range(0.3f, 0.7f);
			animationCom.Play(normalAnimation);
		}
	}
	
	public void setChoosed(bool pChoosed){
		choosedSign.SetActive(pChoosed);
	}

	public void setStarSign (int pCurrent, int pTotal)
	{
		if (stageStarSign == null) {
			stageStarSign = GetComponentInChildren<StageStarSign>();
		}
		if (stageStarSign != null) {
			stageStarSign.setNumber(pCurrent, pTotal);
		}
	}
	
	public void firstShow(){
		// Spawns the function-open effect under effectTrans with its local transform reset.
		GameObject tmpEffecct = Instantiate (Resources.Load("Effects/prefab/ui_eff/ui_function_open/function_open")) as GameObject;
		tmpEffecct.transform.parent = effectTrans;
		tmpEffecct.transform.localPosition = Vector3.zero;
		tmpEffecct.transform.localRotation = Quaternion.identity;
		tmpEffecct.transform.localScale = Vector3.one;
	}

	
	public void writeDown(){
		GameObject tmpWordObj = Instantiate (Resources.Load ("Others/levelmap_brush")) as GameObject;
		tmpWordObj.transform.parent = brushTrans;
		tmpWordObj.transform.localPosition = Vector3.zero;
	}
	
	public void wordAppear(){
		// Fades the word picture's alpha from 0 to 1 over one second.
		TintColorFader tmpFader = wordPic.gameObject.AddComponent<TintColorFader>();
		tmpFader.startAlpha = 0;
		tmpFader.endAlpha = 1;
		tmpFader.fadeTime = 1;
		tmpFader.excute(true);
	}
	
	public void setImagesAlpha(float pAlpha){
		// Falls back to the renderer on brushTrans's parent when wordPic is unset.
		if(wordPic == null && brushTrans != null){
			wordPic = brushTrans.parent.renderer;
		}
		// Keeps the _TintColor RGB and replaces only its alpha.
		Color tempColor = wordPic.material.GetColor("_TintColor");
		wordPic.material.SetColor("_TintColor", new Color(tempColor.r, tempColor.g, tempColor.b, pAlpha));
	}
}
