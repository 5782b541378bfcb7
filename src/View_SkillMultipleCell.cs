/*
 * Shows one owned skill as a toggleable row for multiple selection. configView_SkillMultipleCell
 * fills the row from the player skill, its prototype and its level grade, using the same value
 * rules as the single cell. choose flips the selection and reports the row index together with the
 * new state. The owner can lock the button with enableChoose without losing the selection.
 */
using UnityEngine;

public class View_SkillMultipleCell : PageTableViewCell 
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

	public GameObject choosedSign;

	/// <summary>
	/// Selection state; setChoosed keeps this flag, the chosen sign and the button images in step.
	/// </summary>
	private bool choosed;

	public event EventWithIntAndBool chooseEvent;

	public event EventWithInt checkEvent;

	public void configView_SkillMultipleCell(long pSkillIndex)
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

		// Material skills get "+", "%" and a value sign around the floored force, e.g. 8.9 shows
		// "+8%"; other skills show the floored number only.
		if(_skillData.skillType == SkillTypeSign.skillTypeMaterial)
		{
			labelValue.text = "+" + Mathf.FloorToInt(SkillPrototype.getSkillGradeValueByGrade(_skillData,_playerSkill.skillLevel).initialForce).ToString()+ "%";
			
			spriteTypeSign.spriteName = NounMapper.getEquipmentValueSignByType(_skillData.logicType);
		}
		else
		{
			labelValue.text = Mathf.FloorToInt(SkillPrototype.getSkillGradeValueByGrade(_skillData,_playerSkill.skillLevel).initialForce).ToString();
		}
		
		spriteScope.spriteName = NounMapper.getSkillScopeName(_skillData.logicType);
		
		if(_playerSkill.heroID == Pub_AutoID.errorInt)
		{
			labelOwner.text = string.Empty;
		}
		else
		{
			HeroData _owner = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype,_playerSkill.heroID);
			
			labelOwner.text = Localization.instance.Get("SkillList_EquipOn") + _owner.heroName;
		}

		checkButton.enabled = true;

		labelFunction.text = Localization.instance.Get("SkillList_Choose");
	}

	public bool isChoosed()
	{
		return choosed;
	}

	public void setChoosed(bool pChoosed)
	{
		choosed = pChoosed;

		choosedSign.SetActive(pChoosed);
		
		if(choosed)
		{
			chooseButton.GetComponent<UIImageButton>().setImageName("button_1_Gold","button_1_liang_Gold");
		}
		else
		{
			chooseButton.GetComponent<UIImageButton>().setImageName("button_1","button_1_liang");
		}
	}

	/// <summary>
	/// Disabling shows the off images whatever the selection. Re-enabling restores the Gold or
	/// plain pair from choosed, so a locked row keeps its selection visible once unlocked.
	/// </summary>
	public void enableChoose(bool pEnabled)
	{
		chooseButton.enabled = pEnabled;

		if(pEnabled)
		{
			if(choosed)
			{
				chooseButton.GetComponent<UIImageButton>().setImageName("button_1_Gold","button_1_liang_Gold");
			}
			else
			{
				chooseButton.GetComponent<UIImageButton>().setImageName("button_1","button_1_liang");
			}
		}
		else
		{
			chooseButton.GetComponent<UIImageButton>().setImageName("button_1_off","button_1_off");
		}
	}

	/// <summary>
	/// The flag is flipped before the event, so listeners receive the new state, e.g. an unselected
	/// row reports true. Reached by name through Unity messaging; no caller appears here.
	/// </summary>
	private void choose()
	{
		setChoosed(!choosed);

		if(chooseEvent!=null)
		{
			chooseEvent(mIndex,choosed);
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
