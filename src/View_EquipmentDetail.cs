/*
 * Runs the equipment detail popup. initView_EquipmentDetail fills the name, icon, level, refine
 * level, final value, money and description from the equipment prototype and the given levels. It
 * also sets the labels and visibility of the two action buttons. Each button raises its event if
 * anyone subscribed and then destroys the popup, so subscribers run before it goes away.
 */
using UnityEngine;

public class View_EquipmentDetail : BaseView
{
	public UILabel labelName;	// 名字
	public UISprite spriteEquipmentIcon;	// 装备头像
	public UISprite spriteValueSign;	// 属性的类型
	public UILabel labelValue;	// 加成的属性值
	public UILabel labelLevel;	// 等级
	public UILabel labelLevelShort;	// 等级缩写
	public UISprite spriteRefineLevel;	// 专精等级
	public UILabel labelMoney;	// 专精花费的金钱
	public UILabel labelDescription;	// 描述
	public UILabel labelLeftFunction;	// 左边按钮的功能
	public UILabel labelRightFunction;	// 右边按钮的功能

	public GameObject functionLeft;	// 左边按钮
	public GameObject functionRight;	// 右边按钮
	public UIButtonMessage chooseButton;	// 选中按钮

	public event EventWithNoArgs leftFunctionEvent;	// 左边按钮的功能接口
	public event EventWithNoArgs rightFunctionEvent;	// 右边按钮的功能接口

	/* 初始化界面  */
	public void initView_EquipmentDetail(int pEquipmentID, int pLevel, int pRefineLevel, int pConsumeMoney, string pLeftStr, string pRightStr, bool pShowLeftFunc = true, bool pShowRightFunc = true)
	{
		base.initView();

		// 将主界面提前
		this.transform.localPosition = new Vector3(0.0f, 0.0f, -600.0f);

		EquipmentData equipmentData = EquipmentPrototype.getEquipmentPrototype(GameData.singleTon().equipmentPrototype, pEquipmentID);

		labelName.text = equipmentData.equipmentName;
		labelName.color = NounMapper.getColorByQuality(equipmentData.quality);
		// The outline colour is the quality colour passed through a 0.8 factor.
		labelName.effectColor = UsefulMath.getColorByFactor(labelName.color, 0.8f);

		spriteEquipmentIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.equipment);
		spriteEquipmentIcon.spriteName = equipmentData.iconName;

		// 是否专精过
		if (pRefineLevel == 0)
		{
			spriteRefineLevel.gameObject.SetActive(false);
		}
		else
		{
			spriteRefineLevel.gameObject.SetActive(true);
			spriteRefineLevel.spriteName = "level_" + pRefineLevel;
		}

		labelLevel.text = pLevel.ToString();
		labelLevelShort.text = pLevel.ToString();
		
		spriteValueSign.spriteName = NounMapper.getEquipmentValueSignByType(equipmentData.equipmentType);

		labelValue.text = PlayerEquipmentData.getEquipmentFinalValue(pLevel, pRefineLevel, equipmentData).ToString();

		// Integer division: costMoney 100 plus pConsumeMoney 51 shows 75.
		labelMoney.text = ((equipmentData.costMoney + pConsumeMoney) / 2).ToString();

		labelDescription.text = equipmentData.equipmentDescription;

		labelLeftFunction.text = pLeftStr;
		labelRightFunction.text = pRightStr;

		functionLeft.SetActive(pShowLeftFunc);
		functionRight.SetActive(pShowRightFunc);

	}

	void clickLeft()
	{
		if (leftFunctionEvent != null)
		{
			leftFunctionEvent();
		}
		
		Destroy(this.gameObject);
	}

	void clickRight()
	{
		if (rightFunctionEvent != null)
		{
			rightFunctionEvent();
		}
		
		Destroy(this.gameObject);
	}
}
