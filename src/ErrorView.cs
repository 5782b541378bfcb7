/*
 * Shows an error message in normal or special style; an auto-closing box lets touches through,
 * closes itself after 0.5 seconds through base.closeView and ignores the overridden closeView,
 * while OnDestroy stops a close that is still pending.
 */
using UnityEngine;
using System.Collections;

public class ErrorView : BaseView
{
	#region Fields
	// 错误提示框.
	public UILabel errorLabel;
	public UILabel errorLabel_s;
	// 屏蔽触控层.
	public BoxCollider backMask;
	// 普通样式.
	public GameObject normalView;
	// 特殊样式.
	public GameObject specialView;
	
	// 是否自动销毁.
	private bool isAutoClose = false;
	#endregion
	
	#region Main_Methods
	
	void OnDestroy()
	{
		if(isAutoClose)
		{
			// 需要将自动关闭协程一并停止.
			StopCoroutine("delayClose");
		}
	}
	
	// 初始化错误提示框.
	public void initErrorView(string pErrorMsg, bool pAutoClose, bool pIsSpecial)
	{
		transform.localPosition = new Vector3(0, 0, -4000);
		errorLabel.text = pErrorMsg;
		errorLabel_s.text = pErrorMsg;
		normalView.SetActive(!pIsSpecial);
		specialView.SetActive(pIsSpecial);
		isAutoClose = pAutoClose;
		backMask.enabled = !isAutoClose;
		if(isAutoClose)
		{
			StartCoroutine("delayClose");
		}
	}
	
	// 0.5秒自动关闭提示框.
	IEnumerator delayClose()
	{
		yield return new WaitForSeconds(0.5f);
		base.closeView();
	}
	
	// 关闭界面(重写).
	public override void closeView()
	{
		// Manual closes apply only to boxes that do not close themselves; auto-closing ones are
		// closed only by delayClose.
		if(!isAutoClose)
		{
			base.closeView();
		}
	}
	#endregion
}
