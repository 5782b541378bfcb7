/*
 * Confirmation popup for one skill. It shows the skill's name in its quality colour, with an
 * effect colour derived at factor 0.8, and its icon. On confirm it raises sureEvent, then closes.
 */
using UnityEngine;

public class TipRecycleSkillView : BaseView
{
    public event EventWithNoArgs sureEvent;

    public UILabel labelName;
    public UISprite spriteSkillIcon;

    public void initTipSellSkillView(int pSkillID)
    {
        transform.localPosition = new Vector3(0, 0, -3000);

        SkillData skillData = SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype, pSkillID);

        labelName.text = skillData.skillName;
        labelName.color = NounMapper.getColorByQuality(skillData.quality);
        labelName.effectColor = UsefulMath.getColorByFactor(labelName.color, 0.8f);

        spriteSkillIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.skill);
        spriteSkillIcon.spriteName = skillData.iconName;
    }

    private void sure()
    {
        if (sureEvent != null)
        {
            sureEvent();
        }

        // The view closes after the handlers, whether or not any are attached.
        closeView();
    }
}
