/*
 * Shows one owned skill as a row in a paged table and reports the row's buttons back by index.
 * configView_SkillCell looks the skill up by its player skill index, then gets its prototype and
 * the grade for its level, and fills the labels and sprites from them. choose and check pass the
 * inherited mIndex through chooseEvent and checkEvent, so the owning list can map the row back to
 * its data.
 */
using UnityEngine;

public class View_SkillCell : PageTableViewCell 
{
	public UILabel labelName;

	public UISprite spriteSkillIcon;

	public UILabel labelLevel;

	public UILabel labelValue;

	public UILabel labelSP;

	public UISprite spriteTypeSign;

	public UISprite spriteScope;

	public UILabel labelOwner;

	public UILabel labelFunction;

	public UIButtonMessage checkButton;

	public UIButtonMessage chooseButton;

	public GameObject newState;

	public GameObject betterState;

	public event EventWithInt chooseEvent;

	public event EventWithInt checkEvent;

	/// <summary>
	/// pType only changes the function label: Normal shows the improve caption, and any other type
	/// shows the choose caption.
	/// </summary>
	public void configView_SkillCell(long pSkillIndex,View_SkillListType pType = View_SkillListType.Normal)
	{
		PlayerSkill _playerSkill = PlayerSkillData.getPlayerSkillData(pSkillIndex);

		SkillData _skillData = SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype,_playerSkill.skillID);

		SkillGradeValue _skillGrade = SkillPrototype.getSkillGradeValueByGrade(_skillData,_playerSkill.skillLevel);

		labelName.text = _skillData.skillName;

		spriteSkillIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.skill);

		spriteSkillIcon.spriteName = _skillData.iconName;

		labelName.color = NounMapper.getColorByQuality(_skillData.quality);

		labelName.effectColor = UsefulMath.getColorByFactor(labelName.color,0.8f);

		labelLevel.text = _playerSkill.skillLevel.ToString();

		labelSP.text = _skillGrade.recycleSP.ToString();

		// Material skills show their force as a floored percentage bonus with a value sign, e.g.
		// initialForce 12.7 gives "+12%"; other skills show the bare floored number, "12".
		if(_skillData.skillType == SkillTypeSign.skillTypeMaterial)
		{
			labelValue.text = "+" + Mathf.FloorToInt(SkillPrototype.getSkillGradeValueByGrade(_skillData,_playerSkill.skillLevel).initialForce).ToString() + "%";

			spriteTypeSign.spriteName = NounMapper.getEquipmentValueSignByType(_skillData.logicType);
		}
		else
		{
			labelValue.text = Mathf.FloorToInt(SkillPrototype.getSkillGradeValueByGrade(_skillData,_playerSkill.skillLevel).initialForce).ToString();
		}

		spriteScope.spriteName = NounMapper.getSkillScopeName(_skillData.logicType);

		// An errorInt heroID marks a skill that no hero has equipped, so the owner line stays
		// empty.
		if(_playerSkill.heroID == Pub_AutoID.errorInt)
		{
			labelOwner.text = string.Empty;
		}
		else
		{
			HeroData _owner = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype,_playerSkill.heroID);

			labelOwner.text = Localization.instance.Get("SkillList_EquipOn") + _owner.heroName;
		}

		if(pType == View_SkillListType.Normal)
		{
			checkButton.enabled = true;

			labelFunction.text = Localization.instance.Get("SkillList_Improve");
		}
		else
		{
			checkButton.enabled = true;
			
			labelFunction.text = Localization.instance.Get("SkillList_Choose");
		}
	}

	public void enableStateBetter(bool pEnabled)
	{
		betterState.SetActive(pEnabled);
	}

	public void enableStateNew(bool pEnabled)
	{
		newState.SetActive(pEnabled);
	}

	/// <summary>
	/// No caller appears in this code; being private, it is reached by method name through Unity
	/// messaging, which UIButtonMessage uses. Listeners get the row index mIndex, not the skill
	/// index.
	/// </summary>
	private void choose()
	{
		if(chooseEvent!=null)
		{
			chooseEvent(mIndex);
		}
	}

	private void check()
	{
		if(checkEvent!=null)
		{
			checkEvent(mIndex);
		}
	}
}
