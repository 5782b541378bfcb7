/*
 * Animates a reel of candidate rewards and then reveals the one won. startRolling fills both
 * sprite rows and sets isRolling, which lets Update scroll the reel upward each frame. stopRolling
 * halts the reel, hides it, shows the final item with an optional level badge, and plays a
 * two-step scale pop.
 */
using UnityEngine;
using System.Collections.Generic;

public class RollingRewardView : MonoBehaviour {

	public float speed;

	public UISprite[] spriteRewards1;
	public UISprite[] spriteRewards2;
	public Transform rewardReel;

	public UISprite spriteFinalReward;
	public UILabel labelLevel;

	private float yOffset = 0f;
	private bool isRolling = false;

	/// <summary>
	/// pRewards needs at least as many entries as spriteRewards1, spriteRewards2 must be no
	/// shorter, and each atlasID must parse as an integer or int.Parse throws.
	/// </summary>
	public void startRolling( List< ShootReward > pRewards )
	{
		rewardReel.gameObject.SetActive( true );
		spriteFinalReward.transform.parent.gameObject.SetActive( false );
		yOffset = 0f;
		rewardReel.localPosition = Vector3.zero;

		for( int i=0; i<spriteRewards1.Length; i++ )
		{
			spriteRewards1[i].atlas = ResourceLoader.loadAtlasByItemType( ( ItemType )( int.Parse( pRewards[ i ].atlasID ) ) );
			spriteRewards1[i].spriteName = pRewards[ i ].icon;
			spriteRewards2[i].atlas = ResourceLoader.loadAtlasByItemType( ( ItemType )( int.Parse( pRewards[ i ].atlasID ) ) );
			spriteRewards2[i].spriteName = pRewards[ i ].icon;
		}

		isRolling = true;
	}

	public void stopRolling( int pItemID, int pLevel )
	{
		isRolling = false;
		rewardReel.gameObject.SetActive( false );
		spriteFinalReward.transform.parent.gameObject.SetActive( true );

		ItemData tItemData = ItemPrototype.getItemDataByID( pItemID );
		spriteFinalReward.atlas = ResourceLoader.loadAtlasByItemType( (ItemType)tItemData.type );
		spriteFinalReward.spriteName = tItemData.itemIcon;

		labelLevel.transform.parent.gameObject.SetActive( false );
		// The level badge is shown only for equipment and skill items; other types keep it hidden.
		if ( tItemData.type == (int)ItemType.equipment || tItemData.type == (int)ItemType.skill ) {
			labelLevel.text = pLevel.ToString ();
			labelLevel.transform.parent.gameObject.SetActive( true );
		}

		// Tweens left over from an earlier stop are removed first so they do not fight the new
		// ones.
		foreach( TweenScale tOld in spriteFinalReward.transform.parent.gameObject.GetComponents<TweenScale>() )
		{
			Destroy( tOld );
		}

		TweenScale tEnlarge =  spriteFinalReward.transform.parent.gameObject.AddComponent<TweenScale>();
		tEnlarge.from = new Vector3( 1f, 1f, 1f );
		tEnlarge.to = new Vector3( 1.9f, 1.9f, 1f );
		tEnlarge.method = UITweener.Method.BounceOut;
		tEnlarge.duration = 0.2f;
		tEnlarge.Play( true );

		// Starts after a 0.2 s delay, just as the enlarge ends, so the scale goes from 1 to 1.9
		// and back within 0.4 s.
		TweenScale tShrink =  spriteFinalReward.transform.parent.gameObject.AddComponent<TweenScale>();
		tShrink.delay = 0.2f;
		tShrink.from = new Vector3( 1.9f, 1.9f, 1f );
		tShrink.to = new Vector3( 1f, 1f, 1f );
		tShrink.method = UITweener.Method.BounceIn;
		tShrink.duration = 0.2f;
		tShrink.Play( true );
	}

	void Update()
	{
		if( !isRolling )
		{
			return;
		}

		yOffset += Time.deltaTime * speed;
		// Wraps back by one row height, 100 per sprite, once past length*100+50; for example, with
		// 4 sprites the offset drops from 450 to 50.
		if( yOffset >= spriteRewards1.Length * 100 + 50 )
		{
			yOffset -= spriteRewards1.Length * 100;
		}

		rewardReel.localPosition = new Vector3( 0f, yOffset, 0f );
	}
}
