using UnityEngine;

public class StageStarSign : MonoBehaviour {

	public UILabel labelStarNumber;

	public void setNumber( int pCurrent, int pTotal )
	{
		labelStarNumber.text = pCurrent + "/" + pTotal;

		if( pCurrent == pTotal )
		{
			labelStarNumber.color = Color.green;
		}
	}
}
