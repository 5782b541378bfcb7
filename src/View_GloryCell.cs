/*
 * Fills one glory list cell from the glory prototype and the player's state for that glory, and
 * reports taps. Inactive glories get a mask, hide the effect and level parts, and ignore taps.
 */
using UnityEngine;

public class View_GloryCell : OWTableViewCell
{
	public UILabel labelName;
	public UISprite spriteIcon;
	public UILabel labelEffect;
	public UILabel labelLevel;
	public GameObject choosedSign;
	public GameObject enableMask;
	public GameObject effectPart;

	public event EventWithInt chooseEvent;

	private bool isActive;
	
	public void configView_GloryCell(int pGloryID)
	{
		PlayerGlory playerGlory = PlayerGloryData.getPlayerGloryByID(pGloryID);
		GloryData gloryData = GloryPrototype.getGloryDataByID(pGloryID);

		labelName.text = gloryData.name;
		spriteIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.glory);
		spriteIcon.spriteName = gloryData.iconName;
		// additionType 0 shows a flat bonus and 1 a percentage, e.g. morale 5 gives +5 or +5%; any
		// other value leaves the label unchanged.
		if(gloryData.additionType == 0)
		{
			labelEffect.text = "+" + gloryData.morale;
		}
		else if(gloryData.additionType == 1)
		{
			labelEffect.text = "+" + gloryData.morale + "%";
		}
		labelLevel.text = "LV." + gloryData.level;

		// persistType 1 blanks the level text.
		if(gloryData.persistType == 1)
		{
			labelLevel.text = string.Empty;
		}

		isActive = playerGlory.active;

		enableMask.SetActive(! playerGlory.active);
		effectPart.SetActive(playerGlory.active);
		labelLevel.gameObject.SetActive(playerGlory.active);
	}

	public void setChoosed(bool pChoosed)
	{
		choosedSign.SetActive(pChoosed);
	}

	private void choose()
	{
		if(! isActive)
		{
			return;
		}

		// Raises chooseEvent with mIndex, which View_GloryList uses as a position in both its cell
		// list and playerGlories.
		if(chooseEvent != null)
		{
			chooseEvent(mIndex);
		}
	}
}
