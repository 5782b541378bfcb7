/*
 * Shows a skill's upgrade screen and animates the change after each server upgrade.
 * initView_SkillUpgrade stores the player skill index and fills the screen once. upgrade sends the
 * request, and the skillUpgradeData event registered in OnEnable runs upgradeFinish, which plays
 * effects and refills the screen with rolling values. playerData events roll the SP counter to the
 * new total.
 */
using UnityEngine;

public class View_SkillUpgrade : BaseView 
{
	public Transform upgradeEffectTrans;

	public UISprite iconSprite;

	public UILabel nameLabel;

	public UILabel levelLabel;

	public UISprite spriteTypeSign;

	public UISprite spriteTypeSign_Predict;

	public UILabel descriptionLabel;

	public UILabel upgradeLevelLabel;

	public UILabel oldLevelLabel;

	public UILabel newLevelLabel;

	public UILabel oldValueLabel;

	public UILabel valueLabel;

	public UIBlink blinkArrow;

	public UILabel consumeLabel;

	public UILabel addValueLabel;

	public UILabel currentSP;
	
	public Transform tipPos;
	
	private long skillIndex;

	/// <summary>
	/// Floored force last shown; the next rolled refill starts its roll from this value.
	/// </summary>
	private int oldValue;

	void OnEnable ()
	{
		GameData.singleTon ().registerEvent (CommandName.playerData, new EventWithNoArgs (refreshSP));
		
		GameData.singleTon ().registerEvent (CommandName.skillUpgradeData, new EventWithNoArgs (upgradeFinish));
	}
	
	/// <summary>
	/// Fresh delegates still unregister, because delegate equality compares target and method.
	/// </summary>
	void OnDisable ()
	{
		GameData.singleTon ().unregisterEvent (CommandName.playerData, new EventWithNoArgs (refreshSP));
		
		GameData.singleTon ().unregisterEvent (CommandName.skillUpgradeData, new EventWithNoArgs (upgradeFinish));
	}

	public void initView_SkillUpgrade(long pSkillIndex)
	{
		initView();
		
		transform.localPosition = new Vector3(0f, 0f, -1000f); 
	
		skillIndex = pSkillIndex;

		// Must stay a plain integer, because refreshSP parses this label with int.Parse.
		currentSP.text = GameData.singleTon().playerData.skillSpoint.ToString();

		fillInformation();
	}

	/// <summary>
	/// pRollValue is false on the first fill and true after an upgrade.
	/// </summary>
	private void fillInformation(bool pRollValue = false)
	{
		PlayerSkill _playerSkill = PlayerSkillData.getPlayerSkillData(skillIndex);

		SkillData _skillData = SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype,_playerSkill.skillID);

		SkillGradeValue _oldGrade = SkillPrototype.getSkillGradeValueByGrade(_skillData,_playerSkill.skillLevel-1);

		SkillGradeValue _curGrade = SkillPrototype.getSkillGradeValueByGrade(_skillData,_playerSkill.skillLevel);

		iconSprite.atlas = ResourceLoader.loadAtlasByItemType(ItemType.skill);
		
		iconSprite.spriteName = _skillData.iconName;

		nameLabel.text = _skillData.skillName;

		levelLabel.text = _playerSkill.skillLevel.ToString();

		if(_skillData.skillType == SkillTypeSign.skillTypeMaterial)
		{
			spriteTypeSign.spriteName = NounMapper.getEquipmentValueSignByType(_skillData.logicType);
			
			spriteTypeSign_Predict.spriteName = NounMapper.getEquipmentValueSignByType(_skillData.logicType);
			
			valueLabel.GetComponent<NumberRoller>().prefix = "+";
			
			valueLabel.GetComponent<NumberRoller>().suffix = "%";
		}

		descriptionLabel.text = _skillData.skillDescription;

		// Order matters: the old level is read from upgradeLevelLabel before that label is
		// overwritten below. E.g. going from 4 to 5 shows LV.4 and LV.5, then stores "5".
		if(pRollValue)
		{
			oldLevelLabel.text = "LV." + upgradeLevelLabel.text;
			
			newLevelLabel.text = "LV." + _playerSkill.skillLevel;
		}
		else
		{
			oldLevelLabel.text = "LV." + _playerSkill.skillLevel;
		}


		upgradeLevelLabel.text = _playerSkill.skillLevel.ToString();

		int _newValue = Mathf.FloorToInt(SkillPrototype.getSkillGradeValueByGrade(_skillData,_playerSkill.skillLevel).initialForce);

		// The roll starts at oldValue, and the old label copies the value text shown before the
		// roll, e.g. 12 rolling to 15.
		if(pRollValue)
		{
			oldValueLabel.text = valueLabel.text;

			valueLabel.GetComponent<NumberRoller>().rollNumber(oldValue,_newValue,0.5F);

			oldValue = _newValue;
		}
		else
		{
			oldValue = _newValue;

			if(_skillData.skillType == SkillTypeSign.skillTypeMaterial)
			{
				oldValueLabel.text = "+" + _newValue.ToString() + "%";

				valueLabel.text = "+" + _newValue.ToString() + "%";
			}
			else
			{
				oldValueLabel.text = _newValue.ToString();

				valueLabel.text = _newValue.ToString();
			}
		}

		nameLabel.color = NounMapper.getColorByQuality(_skillData.quality);
		
		nameLabel.effectColor = UsefulMath.getColorByFactor(nameLabel.color,0.8f);

		// At level 10 or below, the gain is the force difference from the previous grade in G7
		// form, e.g. 12.5 minus 10 gives "+ 2.5". Below 10 the cost shows the current grade's
		// upgradeNeedSP; at 10 it shows "0". Above 10 the gain is cleared and the cost label is
		// left as it was.
		if(_playerSkill.skillLevel <= 10)
		{
			if(pRollValue)
			{
				if(_skillData.skillType == SkillTypeSign.skillTypeMaterial)
				{
					addValueLabel.text = "+ "+(_curGrade.initialForce - _oldGrade.initialForce).ToString("G7") + "%";
				}
				else
				{
					addValueLabel.text = "+ "+(_curGrade.initialForce - _oldGrade.initialForce).ToString("G7");
				}
			}
			
			if(_playerSkill.skillLevel < 10)
			{
				consumeLabel.text = "-" + _curGrade.upgradeNeedSP.ToString();
			}
			else
			{
				consumeLabel.text = "0";	
			}
		}
		else
		{
			addValueLabel.text = string.Empty;
		}
	}
	
	private void refreshSP()
	{
		currentSP.GetComponent<NumberRoller>().rollNumber(int.Parse(currentSP.text),GameData.singleTon().playerData.skillSpoint,0.5F);
	}

	private void upgrade()
	{
		PopViewManager.showWaiting();
		
		SkillDataRequester.requestSkillUpgradeData(skillIndex);
	}

	/// <summary>
	/// Effects play first, then fillInformation(true) rolls the labels. The effect's local
	/// position, rotation and scale are reset so it sits at the anchor.
	/// </summary>
	private void upgradeFinish()
	{
		PopViewManager.showWaiting(false);

		blinkArrow.blink();

		levelLabel.GetComponent<UIBlink>().blink();
		
		GameData.singleTon().currentSoundMgr.playSystemSound(SystemSoundType.System_SkillUpgrade);

		GameObject _effectInstance = (GameObject) Instantiate(Resources.Load("Effects/prefab/ui_eff/ui_Use_eff/ui_shengji_eff"));

		_effectInstance.transform.parent = upgradeEffectTrans;

		_effectInstance.transform.localPosition = Vector3.zero;

		_effectInstance.transform.localRotation = Quaternion.identity;

		_effectInstance.transform.localScale = Vector3.one;

		NGUITools.AddChild(tipPos.gameObject,(GameObject) Resources.Load("UI/Others/TipTitle/Improve_Normal"));


		fillInformation(true);
	}
}
