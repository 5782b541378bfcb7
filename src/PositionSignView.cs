/*
 * Shows only the sign whose index matches a position from 0 to 7 and hides the rest; any other
 * position hides the whole view.
 */
using UnityEngine;

public class PositionSignView : MonoBehaviour {

	public GameObject[] positionSigns;

	public void setPositionOrder( int pPos )
	{
		if( pPos < 0 || pPos >7)
		{
			gameObject.SetActive( false );
			return;
		}

		gameObject.SetActive( true );

		for( int i=0; i<positionSigns.Length; i++)
		{
			positionSigns[i].SetActive( false );
			if( i==pPos )
			{
				positionSigns[i].SetActive( true );
			}
		}
	}
}
