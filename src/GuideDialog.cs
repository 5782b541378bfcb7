/*
 * Plays a scripted guide conversation: each step shows one string from Strs with a typewriter
 * effect on two labels, and roleIndes picks which speaker panel appears. Update marks a step
 * finished when the active label holds the full string, then advances 2.5 seconds later. A touch
 * either completes the typing at once or advances. When the steps run out, NextStep is sent to the
 * root object and completion is reported through GuideRequester.
 */
using UnityEngine;
using System.Collections;

public class GuideDialog : MonoBehaviour {
	
	/// <summary>
	/// 文本 
	/// </summary>
	public string[] Strs;
	
	
	/// <summary>
	/// Speaker per step, indexed by stepIndex like Strs: 0 shows lgzDialogPancel and checks lable1;
	/// any other value shows woDialogPancel and checks lable2.
	/// </summary>
	public int[] roleIndes;
	
	/// <summary>
	/// 显示文本的label 1/3 
	/// </summary>
	public UILabel lable1;
	
	/// <summary>
	/// 显示文本的label 2/3 
	/// </summary>
	public UILabel lable2;
	
	/// <summary>
	/// 对话框Pancel 
	/// </summary>
	public GameObject dialogPancel;
	
	public GameObject lgzDialogPancel;
	
	public GameObject woDialogPancel;
	
	/// <summary>
	/// 箭头的Pancel 
	/// </summary>
	public GameObject arrowPancel;
	
	/// <summary>
	/// 背景对象
	/// </summary>
	public GameObject backgroundObject;
	
	/// <summary>
	/// 当前的文本步骤
	/// </summary>
	public int stepIndex =0;
	
	/// <summary>
	/// 上一次更新时间 
	/// </summary>
	public float lastUpdateTime =0;
	
	
	/// <summary>
	///  文本框缩放动画 
	/// </summary>
	TweenScale tweenScale;
	
	/// <summary>
	/// 开始备用的 
	/// </summary>
	bool begin;
	
	/// <summary>
	/// 是否播放完文本 
	/// </summary>
	bool isFnishText;
	
	

	void Start () {
		
	}
	
	/// <summary>
	/// Nothing happens until begin is set by Begain or InAnimationEnd.
	/// </summary>
	void Update () {
		
		if(begin)
		{	
			
			
			if(isFnishText)
			{					
				if(Time.time - lastUpdateTime > 2.5f )
				{
					NextStepCall();
				}
			}
			else
			{						
				
				// A step counts as finished when the label length matches the full string, because
				// the typewriter grows the text. The arrow then shows and the 2.5-second
				// auto-advance timer starts.
				if(roleIndes[stepIndex] == 0)
				{
					if(lable1.text.Length == Strs[stepIndex].Length)
					{
						isFnishText =true;
						lastUpdateTime = Time.time;
						
						arrowPancel.SetActive(true);
					}
				}
				else
				{
					if(lable2.text.Length == Strs[stepIndex].Length)
					{
						isFnishText =true;
						lastUpdateTime = Time.time;
						
						arrowPancel.SetActive(true);
					}
				}
				
			}
		}	
	}
	
	
	void OnEnable()
	{		
	}
	
	void OpenScene()
	{
		backgroundObject.SetActive(true);
	}
	
	void Begain()
	{
		lastUpdateTime = Time.time;

		begin = true;
		isFnishText = false;
		dialogPancel.SetActive(true);
		
		arrowPancel.SetActive(false);
		
		backgroundObject.SetActive(true);
		
	}
	
	/// <summary>
	/// If the text is finished, a touch advances. Otherwise it puts the full text in both labels
	/// and destroys both typewriter components, so Update's length check marks the step finished on
	/// the next frame.
	/// </summary>
	void NextStepWithToch()
	{
		if(!begin )
			return;
		
		if(isFnishText)			
		{		
			lastUpdateTime = Time.time;
			NextStepCall();
		}
		else
		{					
			UILabelEffectTypewriter labelEffect = lable1.GetComponent<UILabelEffectTypewriter>();	
			lable1.text = Strs[stepIndex];
						
			Destroy(labelEffect);
			
			labelEffect = lable2.GetComponent<UILabelEffectTypewriter>();
			Destroy(labelEffect);
			lable2.text = Strs[stepIndex];
		}
	}
	
	/// <summary>
	/// Has the same effect as Update's length check, for when the typewriter reports completion
	/// itself.
	/// </summary>
	void OnUILabelTypewriterFinish()
	{
		
		isFnishText = true;
		arrowPancel.SetActive(true);
		lastUpdateTime = Time.time;
	}
	
	/// <summary>
	/// Called by the TweenScale from NextStep: settles the 1.05 overshoot back to 1, sets both
	/// labels to the step text and resumes Update.
	/// </summary>
	void InAnimationEnd()
	{		
		dialogPancel.transform.localScale = new Vector3(1, 1, 1);
		
		lable1.text = Strs[stepIndex];			
		lable2.text = Strs[stepIndex];
		
		begin = true;
	}
	
	/// <summary>
	/// stepIndex is incremented before the range check, so calling this on the last string ends the
	/// guide: begin is cleared to stop Update, the root gets NextStep and the finish request is
	/// sent.
	/// </summary>
	void NextStepCall()
	{	
		if(++stepIndex < Strs.Length)
		{
			if(tweenScale != null)
			Destroy(tweenScale);
	
			lable1.text = Strs[stepIndex];		
			lable2.text = Strs[stepIndex];
			
			arrowPancel.SetActive(false);
			
			isFnishText = false;	

			UILabelEffectTypewriter labelEffect = lable1.GetComponent<UILabelEffectTypewriter>();
			if(labelEffect!= null)
			{
				Destroy(labelEffect);
			}
			
			// A new typewriter replaces the destroyed one, so each step restarts the effect on the
			// newly set text.
			labelEffect = lable1.gameObject.AddComponent<UILabelEffectTypewriter>();

			labelEffect.Init();
			

			
			labelEffect = lable2.GetComponent<UILabelEffectTypewriter>();
			if(labelEffect!= null)
			{
					Destroy(labelEffect);
			}

			labelEffect = lable2.gameObject.AddComponent<UILabelEffectTypewriter>();
			labelEffect.Init();
			
			
			if(roleIndes[stepIndex] ==0)
			{
				lgzDialogPancel.SetActive(true);
				woDialogPancel.SetActive(false);
			}
			else
			{
				lgzDialogPancel.SetActive(false);
				woDialogPancel.SetActive(true);
			}
		}
		else
		{
			//移动相机
			begin = false;
			transform.root.gameObject.SendMessage("NextStep");
			//通知完成
			GuideRequester.requestFnishCG();
		}
	}
	
	
	/// <summary>
	/// Entry-animation variant: labels are emptied and fresh typewriter components added. After a
	/// 0.01-second wait, the dialog scales from 0 to 1.05 over 0.5 seconds, and InAnimationEnd then
	/// fills the text and sets begin.
	/// </summary>
	IEnumerator NextStep()
	{
	
	
		if(++stepIndex < Strs.Length)
		{
			if(tweenScale != null)
			Destroy(tweenScale);
	
			lable1.text = string.Empty;		
			lable2.text = string.Empty;
			
			UILabelEffectTypewriter labelEffect = lable1.GetComponent<UILabelEffectTypewriter>();
			if(labelEffect!= null)
			{
				Destroy(labelEffect);
			}
			
			lable1.gameObject.AddComponent<UILabelEffectTypewriter>();

			
			
			labelEffect = lable2.GetComponent<UILabelEffectTypewriter>();
			if(labelEffect!= null)
			{
				Destroy(labelEffect);
			}
			
			lable2.gameObject.AddComponent<UILabelEffectTypewriter>();
			
			if(roleIndes[stepIndex] ==0)
			{
				lgzDialogPancel.SetActive(true);
				woDialogPancel.SetActive(false);
			}
			else
			{
				lgzDialogPancel.SetActive(false);
				woDialogPancel.SetActive(true);
			}
			
			
			yield return new WaitForSeconds(0.01f);
			
			tweenScale = dialogPancel.AddComponent<TweenScale>();	
			
			tweenScale.style = UITweener.Style.Once;
			tweenScale.from = new Vector3(0, 0, 0);
			
			tweenScale.to = new Vector3(1.05f, 1.05f, 1.05f);
			tweenScale.duration = 0.5f;
			tweenScale.method = UITweener.Method.EaseInOut;
			
			tweenScale.eventReceiver = gameObject;
			tweenScale.callWhenFinished = "InAnimationEnd";
		}
		else
		{
			//移动相机
			transform.root.gameObject.SendMessage("NextStep");
			
			//通知完成
			GuideRequester.requestFnishCG();
		}
	}
	
}
