/*
 * A confirm popup for buying contribution. Confirming shows the waiting indicator and sends the
 * request. The fastBuyContribution event is heard only while the popup is enabled, and it closes
 * the popup and hides the indicator.
 */
using UnityEngine;

public class BuyContributionTipView : BaseView {

	// Use this for initialization
	void OnEnable () {
		GameData.singleTon().registerEvent( CommandName.fastBuyContribution, CallBack );
	}
	
	void OnDisable()
	{
		GameData.singleTon().unregisterEvent( CommandName.fastBuyContribution, CallBack );
	}
	
	public override void initView ()
	{
		transform.localPosition = new Vector3 (0, 0, -2800);
	}

	public void OnConfirm ()
	{
		PopViewManager.showWaiting (true);
		FastBuyRequester.requestBuyContribution ();
	}//确定购买

	public void OnCancel() {
		closeView ();
	}//取消购买

	public void CallBack ()
	{
		OnCancel ();
		PopViewManager.showWaiting (false);
	}
}
