/*
 * Shows a message at z -4100 after initView. reconnect runs the clickEvent subscribers, then
 * GuideMananger.ReconnectCall, then destroys the prompt, so the handlers run while it still
 * exists.
 */
using UnityEngine;

public class ReconnectionView : BaseView 
{
	#region Fields
	// 错误提示框.
	public UILabel labelMsg;
	#endregion
	
	#region Event_Methods
	public event EventWithNoArgs clickEvent;
	#endregion
	
	#region Main_Methods
	
	// 初始化界面.
	public void initReconnectionView(string pMsg)
	{
		initView();
		labelMsg.text = pMsg;
		transform.localPosition = new Vector3(0, 0, -4100);
	}
	
	// 点击执行方法.
	void reconnect()
	{
		if(clickEvent != null)
		{
			clickEvent();
		}
        GuideMananger.ReconnectCall();
        Destroy(gameObject);
	}
	#endregion
}
