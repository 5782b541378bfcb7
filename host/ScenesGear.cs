// The start, gear part: the equipment, skill and treasure hunt views' prefabs, as their inspectors wired them
// (page tables, tabs, cells' buttons, the number rollers and blinks the views look for, the hunt's piece seats).
// A cell is chosen through its list: `tap View_EquipmentList(Clone) chooseEquipmentByStr <i>`, `checkEquipment <i>`.
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static void gearViews()
        {
            View_EquipmentList equipmentList = prefab<View_EquipmentList>("View_UI/View_Equipments/View_EquipmentList/View_EquipmentList");
            if (equipmentList.equipmentTable != null)
            {
                return;
            }
            // tabs: 0 all, 1 weapons, 2 armour, 3 helmets
            equipmentList.equipmentTable = part<PageTableView>(equipmentList.gameObject, "equipmentTable");
            equipmentList.tabView = tabView(equipmentList.gameObject, 4);
            equipmentList.nullCells = parts(equipmentList.gameObject, "nullCell", 4);
            cellButtons(prefab<View_EquipmentCell>("View_UI/View_Equipments/View_EquipmentList/View_EquipmentCell"));

            View_EquipmentImprove improve = prefab<View_EquipmentImprove>("View_UI/View_Equipments/View_EquipmentImprove/View_EquipmentImprove");
            improve.tabView = tabView(improve.tabPart, 2);
            improve.viewEnhance = part<View_EquipmentEnhance>(improve.enhancePart, "viewEnhance");
            improve.viewRefine = part<View_EquipmentRefine>(improve.refinePart, "viewRefine");
            View_EquipmentEnhance enhance = improve.viewEnhance;
            enhance.blinkArrow = gearBlink(part(enhance.gameObject, "blinkArrow"));
            enhance.currentMoney.gameObject.AddComponent<NumberRoller>();
            enhance.valueLabel.gameObject.AddComponent<NumberRoller>();
            gearBlink(enhance.levelLabel.gameObject);
            View_EquipmentRefine refine = improve.viewRefine;
            refine.upgradeArrow = gearBlink(part(refine.gameObject, "upgradeArrow"));
            refine.valueLabel.gameObject.AddComponent<NumberRoller>();
            refine.valueLabel.text = "0";
            refine.progressSlider.gameObject.AddComponent<SliderController>();
            refine.materials = new MaterialCell[3];
            for (int i = 0; i < refine.materials.Length; i++)
            {
                refine.materials[i] = part<MaterialCell>(refine.gameObject, "material_" + i);
                // a tap adds one of the cell's material
                buttonOn(refine.materials[i].gameObject, refine.materials[i].gameObject, "click");
            }

            View_SkillList skillList = prefab<View_SkillList>("View_UI/View_Skills/View_SkillList/View_SkillList");
            // tabs: 0 all, 1 battle skills, 2 attribute skills
            skillList.skillTable = part<PageTableView>(skillList.gameObject, "skillTable");
            skillList.tabView = tabView(skillList.gameObject, 3);
            skillList.nullCells = parts(skillList.gameObject, "nullCell", 4);
            cellButtons(prefab<View_SkillCell>("View_UI/View_Skills/View_SkillList/View_SkillCell"));

            // the details' left function is a button to clickLeft; the choose button is the right function's
            // (clickRight), shown with it, and named apart from the list cells' choose buttons under it
            View_SkillDetail skillDetail = prefab<View_SkillDetail>("View_UI/View_Skills/View_SkillDetail/View_SkillDetail");
            View_EquipmentDetail equipmentDetail = prefab<View_EquipmentDetail>("View_UI/View_Equipments/View_EquipmentDetail/View_EquipmentDetail");
            GameObject[] lefts = { skillDetail.functionLeft, equipmentDetail.functionLeft };
            GameObject[] rights = { skillDetail.functionRight, equipmentDetail.functionRight };
            UIButtonMessage[] chooses = { skillDetail.chooseButton, equipmentDetail.chooseButton };
            for (int i = 0; i < lefts.Length; i++)
            {
                buttonOn(lefts[i], lefts[i].transform.parent.gameObject, "clickLeft");
                parent(rights[i], chooses[i]);
                chooses[i].target = rights[i].transform.parent.gameObject;
                chooses[i].functionName = "clickRight";
                chooses[i].name = "detailChooseButton";
            }

            View_SkillUpgrade upgrade = prefab<View_SkillUpgrade>("View_UI/View_Skills/View_SkillImprove/View_SkillUpgrade");
            upgrade.blinkArrow = gearBlink(part(upgrade.gameObject, "blinkArrow"));
            upgrade.currentSP.gameObject.AddComponent<NumberRoller>();
            upgrade.valueLabel.gameObject.AddComponent<NumberRoller>();
            gearBlink(upgrade.levelLabel.gameObject);

            // the hunt: its skill list, and three, four or five seats for a skill's pieces
            View_TreasureHunt hunt = prefab<View_TreasureHunt>("View_UI/View_Battles/View_TreasureHunt/View_TreasureHunt");
            hunt.skillTable = part<OWTableView>(hunt.gameObject, "skillTable");
            gearBlink(hunt.spriteSkillIcon.gameObject);
            // the mix button is its sprite
            hunt.mixSprite = hunt.mixButton.gameObject.AddComponent<UISprite>();
            hunt.mixButton.target = hunt.gameObject;
            hunt.mixButton.functionName = "mix";
            hunt.pieceCellPosFor3 = pieceSeats(hunt.pieceCellsFor3, 3);
            hunt.pieceCellPosFor4 = pieceSeats(hunt.pieceCellsFor4, 4);
            hunt.pieceCellPosFor5 = pieceSeats(hunt.pieceCellsFor5, 5);

            // the chooser of skills to pay (a marriage): tabs 0 all, 1 attribute skills, 2 battle skills
            View_SkillMultipleChoose chooser = prefab<View_SkillMultipleChoose>("View_UI/View_Skills/View_SkillMultipleChoose/View_SkillMultipleChoose");
            chooser.skillTable = part<PageTableView>(chooser.gameObject, "skillTable");
            chooser.tabView = tabView(chooser.gameObject, 3);
            View_SkillMultipleCell chooserCell = prefab<View_SkillMultipleCell>("View_UI/View_Skills/View_SkillMultipleChoose/View_SkillMultipleCell");
            cellButtons(chooserCell);
            chooserCell.chooseButton.gameObject.AddComponent<UIImageButton>();
        }

        // a blink plays a scale and a colour tween of its object
        static UIBlink gearBlink(GameObject pObject)
        {
            pObject.AddComponent<TweenScale>();
            pObject.AddComponent<TweenColor>();
            return pObject.AddComponent<UIBlink>();
        }

        // a list cell's buttons: check (its detail) and choose
        static void cellButtons(PageTableViewCell pCell)
        {
            foreach (string name in new[] { "checkButton", "chooseButton" })
            {
                UIButtonMessage button = (UIButtonMessage)pCell.GetType().GetField(name).GetValue(pCell);
                button.target = pCell.gameObject;
                button.functionName = name == "checkButton" ? "check" : "choose";
            }
        }

        static Transform[] pieceSeats(GameObject pParent, int pCount)
        {
            Transform[] list = new Transform[pCount];
            for (int i = 0; i < pCount; i++)
            {
                list[i] = part(pParent, "pieceSeat_" + i).transform;
            }
            return list;
        }
    }
}
