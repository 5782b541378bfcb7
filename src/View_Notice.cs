/*
 * Scrolling notice bar. Start registers for notice replies, plays the first item and requests
 * notices. Update requests again every 55 seconds and plays the next item when the current roll
 * time runs out. Items are taken from the front of the received queue, and a random tip is used
 * when the queue is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class View_Notice : BaseView
{
	#region 成员

	public UIPanel noticePanel;
	public TimerCounter timerCounter;

	bool isExecuting = false;
	float timer = 0f;

	bool isRolling = false;
	float rollingTime = 0f;

	List<string> notices = new List<string>();

	#endregion

	#region 初始化

	void OnDestroy(){
		GameData.singleTon().unregisterEvent(CommandName.announceNoticeData, noticesFinish);
		isExecuting = false;
		isRolling = false;
	}

	void Start(){
		GameData.singleTon().registerEvent(CommandName.announceNoticeData, noticesFinish);
		isExecuting = true;
		circularlyPlayNotice();
		requestNewNotices();
	}

	void Update(){
		if(isExecuting){
			timer += Time.deltaTime;
			if(timer >= 55f){
				timer = 0f;
				requestNewNotices();
			}
		}

		if(isRolling){
			rollingTime -= Time.deltaTime;
			if(rollingTime <= 0f){
				circularlyPlayNotice();
			}
		}
	}

	#endregion

	#region 请求

	void requestNewNotices(){
		AnnounceDataRequester.requestAnnounceNoticeData();
	}

	#endregion

	#region 处理结果
	void noticesFinish(){
		// Each reply replaces the queue, dropping any items not yet played.
		notices = new List<string>();
		foreach(string notice in GameData.singleTon().announceNoticeData.notices){
			notices.Add(notice);
		}
		Debugger.print("notice count :: " + notices.Count);
	}

	void circularlyPlayNotice(){
		timer += Time.deltaTime;

		string itemStr = string.Empty;
		if(notices.Count > 0){
			itemStr = notices[0];
			notices.RemoveAt(0);
		}else{
			itemStr = GameData.singleTon().GetRandomTips();
		}
		
		NoticeItem noticeItem = NGUITools.AddChild(
			noticePanel.gameObject, 
			(GameObject)Resources.Load("View_UI/View_Announce/NoticeItem")
		).GetComponent<NoticeItem>();

		// startRoll returns how long this item rolls, and Update counts that down to start the
		// next one.
		rollingTime = noticeItem.startRoll(itemStr);
		isRolling = true;
	}

	#endregion
}
