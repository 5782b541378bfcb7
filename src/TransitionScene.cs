/*
 * Loading screen for the scene recorded by SceneManager: it survives the scene load, starts that
 * load after a zero-second wait, and mirrors the slider as a percent label until the load
 * finishes.
 */
using UnityEngine;
using System.Collections;

public class TransitionScene : MonoBehaviour 
{
	public GameObject root;
	
	public SliderController slider;
	public  UISlider _slider;
	public UILabel labelProgress;
	public UISprite spriteUILoading;
	public	GameObject loading ;
	public	GameObject finish ;

	private AsyncOperation async;
	private bool excuteDestroy;

	void Start ()
	{	
		Debug.LogWarning ("!!!!!!!!!!!!!!!---->");
		// Without this, the scene change the object is waiting for would unload it, and completion
		// could never be shown.
		DontDestroyOnLoad(gameObject);
		PopViewManager.uiRoot=root;
		labelProgress.text=" ";
		int index = UnityEngine.Random.Range(1,1000) % 2;
		spriteUILoading.spriteName= index == 1? "pic_loading": "pic_loading";
		GameData.singleTon().loadingPicName = spriteUILoading.spriteName;
		slider.slideTo(1,1.5f,0);
		StartCoroutine(delayLoadScene());
	}
	
	void Update()
	{
		// The cast truncates, so a slider value of 0.457 shows 45 %.
		labelProgress.text=string.Format("{0} %", (int)(_slider.sliderValue*100));
		if (async!=null &&async.isDone)
		{
			_slider.sliderValue=1;
			labelProgress.text=string.Format("{0} %", (int)(_slider.sliderValue*100));
			
			// isDone stays true every frame, so this guard makes finish show and destruction get
			// scheduled only once.
			if (!excuteDestroy)
			{
				excuteDestroy=true;
				
				labelProgress.color=Color.green;	
				
				finish.SetActive(true);
				
				StartCoroutine(delayDestroy());
			}
		}
	}
	
	IEnumerator delayDestroy()
	{
		yield return new WaitForSeconds(.3f);
		Destroy(gameObject);
	}
	
	IEnumerator delayLoadScene()
	{
		yield return new WaitForSeconds(0);
		async=GameData.singleTon().currentSceneMgr.loadNextScene();
	}
}
