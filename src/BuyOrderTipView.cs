/*
 * A confirm popup for buying orders. Confirming shows the waiting indicator and sends the request.
 * The fastBuyOrder event is heard only while the popup is enabled, and it closes the popup and
 * hides the indicator.
 */
using UnityEngine;

public class BuyOrderTipView : BaseView {

	public GameObject tipText;
	public GameObject noTipText;

	// Use this for initialization
	void OnEnable () {
		GameData.singleTon().registerEvent( CommandName.fastBuyOrder, CallBack );
	}
	
	void OnDisable()
	{
		GameData.singleTon().unregisterEvent( CommandName.fastBuyOrder, CallBack );
	}
	
	/// <summary>
	/// Exactly one of the two texts is shown; the default false shows noTipText and hides tipText.
	/// </summary>
	public void initBuyOrderTipView( bool pWithTip = false )
	{
		base.initView ();
		transform.localPosition = new Vector3 (0, 0, -2800);
		tipText.SetActive( pWithTip );
		noTipText.SetActive( !pWithTip );
	}
	
	public void OnConfirm()
	{
		PopViewManager.showWaiting( true );
		FastBuyRequester.requestBuyOrder();
	}//确定购买
	
	public void OnCancel()
	{
		closeView();
	}//取消购买

	public void CallBack()
	{
		OnCancel();
		PopViewManager.showWaiting( false );
	}
}
