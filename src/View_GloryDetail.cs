/*
 * Fills a popup, placed at z -600, with one glory's icon, name, level and effect. For persistType
 * 0 it looks up the next level of the same showType. When that level exists, it shows that level's
 * description as the condition along with its effect. Otherwise it shows this glory's own
 * description and hides the next-level panel. Any other persistType hides both the next-level and
 * level panels.
 */
using UnityEngine;

public class View_GloryDetail : BaseView
{
	public UISprite spriteGloryIcon;
	public UILabel labelName;
	public UILabel labelLevel;
	public UILabel labelEffect;
	public UILabel labelDetailSign;
	public UILabel labelDescription;
	public UILabel labelNextLevelEffect;

	public void initView_GloryDetail(int pGloryID)
	{
		initView();
		transform.localPosition = new Vector3(0, 0, -600f);
		GloryData gloryData = GloryPrototype.getGloryDataByID(pGloryID);

		spriteGloryIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.glory);
		spriteGloryIcon.spriteName = gloryData.iconName;
		labelName.text = gloryData.name;
		labelLevel.text = gloryData.level.ToString();
		// Unlike the list cell, any additionType other than 0 is shown here as a percentage.
		if(gloryData.additionType == 0)
		{
			labelEffect.text = "+" + gloryData.morale;
		}
		else
		{
			labelEffect.text = "+" + gloryData.morale + "%";
		}
		if(gloryData.persistType == 0)
		{
			GloryData nextGlory = GloryPrototype.getGloryDataByShowTypeAndLevel(gloryData.showType, gloryData.level + 1);

			// A returned gloryID of 0 is treated as no next level, and the panel then shows this
			// glory's own details.
			if(nextGlory.gloryID == 0)
			{
				labelDetailSign.text = Localization.instance.Get("Glory_Detail");
				labelDescription.text = gloryData.description;

				labelNextLevelEffect.transform.parent.gameObject.SetActive(false);
			}
			else
			{
				labelDetailSign.text = Localization.instance.Get("Glory_Condition");
				labelDescription.text = nextGlory.description;

				if(nextGlory.additionType == 0)
				{
					labelNextLevelEffect.text = "+" + nextGlory.morale;
				}
				else
				{
					labelNextLevelEffect.text = "+" + nextGlory.morale + "%";
				}
			}
		}
		else
		{
			labelDetailSign.text = Localization.instance.Get("Glory_Detail");
			labelDescription.text = gloryData.description;

			labelNextLevelEffect.transform.parent.gameObject.SetActive(false);
			labelLevel.transform.parent.gameObject.SetActive(false);
		}
	}
}
