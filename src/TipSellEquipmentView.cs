/*
 * Confirmation popup for one equipment item looked up by ID in the equipment prototypes. It shows
 * the name in its quality colour, with an effect colour derived at factor 0.8, and the icon.
 * Confirming raises sureEvent and then closes.
 */
using UnityEngine;

public class TipSellEquipmentView : BaseView
{
    public event EventWithNoArgs sureEvent;

    public UILabel labelName;
    public UISprite spriteEquipmentIcon;

    public void initTipSellEquipmentView(int pEquipmentID)
    {
        transform.localPosition = new Vector3(0, 0, -3000);

        EquipmentData equipmentData = EquipmentPrototype.getEquipmentPrototype(GameData.singleTon().equipmentPrototype, pEquipmentID);

        labelName.text = equipmentData.equipmentName;
        labelName.color = NounMapper.getColorByQuality(equipmentData.quality);
        labelName.effectColor = UsefulMath.getColorByFactor(labelName.color, 0.8f);

        spriteEquipmentIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.equipment);
        spriteEquipmentIcon.spriteName = equipmentData.iconName;
    }

    /// <summary>
    /// Handlers run first, while the view still exists; the view closes either way.
    /// </summary>
    private void sure()
    {
        if (sureEvent != null)
        {
            sureEvent();
        }

        closeView();
    }
}
