/*
 * Shows the first pNumber of five stars, centered on the origin and spaced by the first star's x
 * scale; a count outside 0 to 5 changes nothing.
 */
using UnityEngine;

public class StarSignView : MonoBehaviour {

	public GameObject[] stars;

	public void setStarNumber( int pNumber )
	{
		if( pNumber < 0 || pNumber > 5 )
		{
			return;
		}

		float tStarWidth = stars[ 0 ].transform.localScale.x;
		// For 3 stars of width 20, tStart is -20, which places them at -20, 0 and 20.
		float tStart = -( pNumber - 1 ) * ( tStarWidth * 0.5f );

		//fill stars
		for( int i=0; i<5; i++)
		{
			if( i < pNumber )
			{
				stars[ i ].SetActive( true );
				stars[ i ].transform.localPosition = new Vector3( tStart + i * tStarWidth, 0f, stars[ i ].transform.localPosition.z );
			}else{
				stars[ i ].SetActive( false );
			}
		}
	}
}
