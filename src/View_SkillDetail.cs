/*
 * Pops up a detail card for a skill prototype at a given level, with up to two action buttons
 * whose captions the caller supplies. initView_SkillDetail fills the card from the prototype and
 * the grade for pLevel, then sets the two captions and which buttons show. clickLeft and
 * clickRight raise the matching event and then destroy the card, so each card handles one action.
 */
using UnityEngine;

public class View_SkillDetail : BaseView 
{
	public UILabel labelName;

	public UISprite spriteSkillIcon;

	public UILabel labelLevelShort;

	public UILabel labelLevel;

	public UILabel labelValue;

	public UILabel labelSP;

	public UISprite spriteScope;

	public UISprite spriteTypeSign;

	public UILabel labelDescription;

	public UILabel labelLeftFunction;

	public UILabel labelRightFunction;

	public GameObject functionLeft;

	public GameObject functionRight;

	public UIButtonMessage chooseButton;

	public event EventWithNoArgs leftFunctionEvent;

	public event EventWithNoArgs rightFunctionEvent;

	public void initView_SkillDetail(int pSkillID,int pLevel,string pLeftStr,string pRightStr, bool pShowLeftFunc = true, bool pShowRightFunc = true)
	{
		initView();

		// Callers may override this depth; the skill list resets it relative to its own z right
		// after opening the card.
		transform.localPosition = new Vector3(0f, 0f, -600f); 

		SkillData _skillData = SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype,pSkillID);

		SkillGradeValue _skillGrade = SkillPrototype.getSkillGradeValueByGrade(_skillData,pLevel);

		labelName.text = _skillData.skillName;

		spriteSkillIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.skill);
		
		spriteSkillIcon.spriteName = _skillData.iconName;
		
		labelName.color = NounMapper.getColorByQuality(_skillData.quality);
		
		labelName.effectColor = UsefulMath.getColorByFactor(labelName.color,0.8f);

		labelLevelShort.text = pLevel.ToString();

		labelLevel.text = pLevel.ToString();
		
		labelSP.text = _skillGrade.recycleSP.ToString();

		// Same value format as the list cell: floored force, with "+", "%" and a value sign only
		// for material skills.
		if(_skillData.skillType == SkillTypeSign.skillTypeMaterial)
		{
			labelValue.text = "+" + Mathf.FloorToInt(SkillPrototype.getSkillGradeValueByGrade(_skillData,pLevel).initialForce).ToString() + "%";

			spriteTypeSign.spriteName = NounMapper.getEquipmentValueSignByType(_skillData.logicType);
		}
		else
		{
			labelValue.text = Mathf.FloorToInt(SkillPrototype.getSkillGradeValueByGrade(_skillData,pLevel).initialForce).ToString();
		}

		spriteScope.spriteName = NounMapper.getSkillScopeName(_skillData.logicType);

		labelDescription.text = _skillData.skillDescription;

		labelLeftFunction.text = pLeftStr;

		labelRightFunction.text = pRightStr;

		functionLeft.SetActive(pShowLeftFunc);
		
		functionRight.SetActive(pShowRightFunc);
	}

	/// <summary>
	/// Handlers run before Destroy, and Unity defers the actual destruction to the end of the
	/// frame, so listeners can still read this view. No caller appears here; the method is reached
	/// by name through Unity messaging.
	/// </summary>
	private void clickLeft()
	{
		if(leftFunctionEvent!=null)
		{
			leftFunctionEvent();
		}

		Destroy(gameObject);
	}

	private void clickRight()
	{
		if(rightFunctionEvent!=null)
		{
			rightFunctionEvent();
		}
		
		Destroy(gameObject);
	}
}
