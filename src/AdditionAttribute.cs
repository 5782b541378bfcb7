/*
 * Fills one attribute row: the food cost shows as a negative number and the gain as a percentage.
 * An enabled row gets a live button and yellow cost text, and a disabled row gets red cost text.
 */
using UnityEngine;

public class AdditionAttribute : MonoBehaviour
{
	public UILabel foodConsume;
	public UILabel increment;
	public UIButtonMessage attributeButton;

	public void configAdditionAttribute(int pFoodConsume, int pIncrement, bool pEnable)
	{
		// With pFoodConsume 30 and pIncrement 5, the labels read "-30" and "+5%".
		foodConsume.text = "-" + pFoodConsume;
		increment.text = "+" + pIncrement + "%";
		attributeButton.enabled = pEnable;

		if(pEnable)
		{
			foodConsume.color = Color.yellow;
		}
		else
		{
			foodConsume.color = Color.red;
		}
	}
}
