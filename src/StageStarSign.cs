/*
 * Shows a current/total star count. The label turns green when the two numbers match and otherwise
 * uses its original color, which is captured on the first call.
 */
using UnityEngine;

public class StageStarSign : MonoBehaviour {

	public UILabel labelStarNumber;

	private Color defaultColor;
	private bool defaultColorSaved;

	public void setNumber( int pCurrent, int pTotal )
	{
		if( !defaultColorSaved )
		{
			defaultColor = labelStarNumber.color;
			defaultColorSaved = true;
		}

		labelStarNumber.text = pCurrent + "/" + pTotal;

		if( pCurrent == pTotal )
		{
			labelStarNumber.color = Color.green;
		}
		else
		{
			labelStarNumber.color = defaultColor;
		}
	}
}
