/*
 * Popup that shows one given chat notice text in its label.
 */
using UnityEngine;

public class View_ChatTip : BaseView
{
	public UILabel labelContent;	// 提示内容

	/* 初始化聊天提示界面  */
	public void initView_ChatTip(string pContent)
	{
		labelContent.text = pContent;
	}
}
