/*
 * A popup for paying to reset a stage's sweep count. Init stores the stage ID, and confirm sends
 * the reset request for it, then closes the popup straight away. The stageResetSweepData event,
 * heard while enabled, hides the waiting indicator and closes it.
 */
using UnityEngine;

public class BuyStageSweepTipView : BaseView
{
	public GameObject tipText;
	public GameObject noTipText;
	
	private int stageID;
	
	void OnEnable()
	{
		GameData.singleTon().registerEvent( CommandName.stageResetSweepData, finish );	
	}
	
	void OnDisable()
	{
		GameData.singleTon().unregisterEvent( CommandName.stageResetSweepData, finish );
	}
	
	/// <summary>
	/// The default true shows tipText and hides noTipText; the stored ID is what OnConfirm sends.
	/// </summary>
	public void initBuyStageSweepTipView( int pStageID, bool pWithTip = true )
	{
		base.initView ();
		transform.localPosition = new Vector3 (0, 0, -2800);
		tipText.SetActive( pWithTip );
		noTipText.SetActive( !pWithTip );

		stageID = pStageID;
	}
	
	private void finish()
	{
		PopViewManager.showWaiting( false );
		OnCancel();
	}
	
	public void OnConfirm()
	{
		PopViewManager.showWaiting( true );
		StageDataRequester.requestStageResetSweepData( stageID );
		closeView();
	}
	
	public void OnCancel()
	{
		closeView();
	}
}
