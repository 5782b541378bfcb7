/*
 * A popup for paying to reset a stage's challenge count. Init stores the stage ID and shows that
 * stage's reset gold cost. Confirm sends the reset request for the stored ID. The playerStageData
 * event, heard while enabled, hides the waiting indicator and closes the popup.
 */
using UnityEngine;

public class BuyStageChallengeTipView : BaseView
{
	public GameObject tipText;
	public GameObject noTipText;

	public UILabel labelCost;

	private int stageID;

	void OnEnable()
	{
		GameData.singleTon().registerEvent( CommandName.playerStageData, finish );	
	}
	
	void OnDisable()
	{
		GameData.singleTon().unregisterEvent( CommandName.playerStageData, finish );
	}
	
	/// <summary>
	/// Must run before OnConfirm, which sends the stageID stored here; the default true shows
	/// tipText.
	/// </summary>
	public void initBuyStageChallengeTipView( int pStageID, bool pWithTip = true )
	{
		base.initView ();
		transform.localPosition = new Vector3 (0, 0, -2800);
		tipText.SetActive( pWithTip );
		noTipText.SetActive( !pWithTip );

		stageID = pStageID;
		Stage tStage = StagePrototype.getStageByID( stageID );
		labelCost.text = "X" + tStage.resetGold;
	}
	
	private void finish()
	{
		PopViewManager.showWaiting( false );
		OnCancel();
	}
	
	public void OnConfirm()
	{
		PopViewManager.showWaiting( true );
		StageDataRequester.requestStageResetChallengeData( stageID );
	}
	
	public void OnCancel()
	{
		closeView();
	}
}
