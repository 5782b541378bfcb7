/*
 * Popup listing the items of an ObtainItemMessage in an OWTableView. initTipMultiItemView copies
 * the items, picks a title for show-only or obtained mode, shows empty placeholder slots and
 * reloads the table. The table then calls numberOfCellInTableView and configCellAtIndex to build
 * one TipMultiItemCell per item. A cell's check event opens a detail popup for its item. Its
 * choose event may set GameData.equipSlot, navigates, and destroys this view. closeView resets
 * equipSlot to -1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TipMultiItemView : BaseView, OWTableViewDelegate
{
    public UILabel labelTitle;
    public OWTableView itemTable;
    public GameObject[] nullCells;

    /// <summary>
    /// Copy of the message's items; cell indices from the table index into this list.
    /// </summary>
    private List<ObtainItem> obtainItems;
    /// <summary>
    /// True when the items are only displayed rather than received. It hides function buttons and
    /// skips the pickup effect.
    /// </summary>
    private bool justShow;

    public void initTipMultiItemView(ObtainItemMessage pMessage, bool pJustShow = false)
    {
        base.initView();

		transform.localPosition = new Vector3(0, 0, -3500);

        labelTitle.text = pJustShow ? Localization.instance.Get("GetItem_Show") : Localization.instance.Get("GetItem_Get");

        obtainItems = new List<ObtainItem>();
        foreach (ObtainItem obtainItem in pMessage.obtainItems)
        {
            obtainItems.Add(obtainItem);
        }

        justShow = pJustShow;
        // Four slots are assumed. Two items give 2 placeholder cells and disable dragging; 4 or
        // more items give zero or less, so no placeholders are shown and dragging is on.
        setNull(4 - obtainItems.Count);
        itemTable.setDelegate(this);
        itemTable.reloadData();

		StartCoroutine(delayPlayMusic());
    }
    public override void closeView()
    {
        // equipSlot is shared game state that chooseItem may set, and it is reset here so it does
        // not outlast this popup.
        GameData.singleTon().equipSlot = -1;
        base.closeView();
    }

	private IEnumerator delayPlayMusic()
	{
		yield return new WaitForSeconds(0.1f);

		GameData.singleTon().currentSoundMgr.playSystemSound(SystemSoundType.System_OpenChest);

		// The pickup effect is only for received items, not for show-only mode.
		if (!justShow)
		{
			// The effect is parented to this view and reset to its local origin, rotation and
			// scale, so it moves and is destroyed with the popup.
			GameObject effectGo = GameObject.Instantiate(Resources.Load("Effects/prefab/ui_eff/ui_taken_eff/ui_take_eff")) as GameObject;
			effectGo.transform.parent = transform;
			effectGo.transform.localPosition = Vector3.zero;
			effectGo.transform.localRotation = Quaternion.identity;
			effectGo.transform.localScale = Vector3.one;
		}
	}

    /// <summary>
    /// Shows the first pNullNum of four placeholder cells and turns off table dragging when any are
    /// shown. nullCells must have at least four entries.
    /// </summary>
    private void setNull(int pNullNum)
    {
        if (pNullNum > 0)
        {
            itemTable.enableDrag(false);
        }
        else
        {
            itemTable.enableDrag(true);
        }
        for (int i = 0; i < 4; i++)
        {
            // All four are hidden first, so a count of zero or less leaves every placeholder
            // hidden.
            nullCells[i].SetActive(false);
            if (pNullNum > 0 && i < pNullNum)
            {
                nullCells[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Opens a read-only detail popup that matches the item type of the cell at pIndex.
    /// </summary>
    private void checkItem(int pIndex)
    {
        ObtainItem obtainItem = obtainItems[pIndex];
        ItemData itemData = ItemPrototype.getItemDataByID(obtainItem.itemID);

        BaseView checkView = null;

        // Fortune and hero soul items fall outside these cases, so checkView stays null and
        // nothing opens; their cells also hide the detail sign.
        switch ((ItemType)itemData.type)
        {
            case ItemType.hero:
                // Heroes are shown with the prototype's initial AP, DP, HP and MP.
                HeroData heroData = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype, itemData.prototypeID);
                HeroAttribute basicAttribute;
				basicAttribute = new HeroAttribute();
				basicAttribute.ap = heroData.initialAP;
				basicAttribute.dp = heroData.initialDP;
				basicAttribute.hp = heroData.initialHP;;
				basicAttribute.mp = heroData.initialMP;
                checkView = PopViewManager.openView_HeroDetail(heroData.heroID, 1, basicAttribute, string.Empty, string.Empty, false);
                break;

            case ItemType.equipment:
                EquipmentData equipmentData = EquipmentPrototype.getEquipmentPrototype(GameData.singleTon().equipmentPrototype, itemData.prototypeID);
                // Passes half of costMoney using integer division, so 301 gives 150.
                checkView = PopViewManager.openView_EquipmentDetail(equipmentData.equipmentID, 1, 0, equipmentData.costMoney / 2, string.Empty, string.Empty, false, false);
                break;

            case ItemType.skill:
                SkillData skillData = SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype, itemData.prototypeID);
					// A skill uses the obtained item's own level, while a piece below opens its
					// source skill with 1.
					checkView = PopViewManager.openView_SkillDetail(skillData.skillID, obtainItem.itemLevel, string.Empty, string.Empty, false, false);
                break;

            case ItemType.piece:
                PieceData pieceData = PiecePrototype.getPieceDataByID(GameData.singleTon().piecePrototype, itemData.prototypeID);
                SkillData fromSkillData = SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype, pieceData.skillID);
                checkView = PopViewManager.openView_SkillDetail(fromSkillData.skillID, 1, string.Empty, string.Empty, false, false);
                break;

            case ItemType.consumeItem:
            case ItemType.privilege:
                checkView = PopViewManager.openView_ItemDetail(itemData.itemName, itemData.itemIcon, itemData.itemDescription, 0);
                break;
        }

		// Places the detail popup 100 below this view's z, for example at -3600 for a view at
		// -3500.
		if (checkView != null)
        	checkView.transform.localPosition = new Vector3(0, 0, transform.localPosition.z - 100);
    }

    /// <summary>
    /// Handles a cell's function button. Equipment and skills store a slot in GameData.equipSlot
    /// and jump to the hero screen, and one specific item ID opens the cook view. The popup is then
    /// destroyed.
    /// </summary>
    private void chooseItem(int pIndex)
    {
		Debugger.print("choosed Item index ::: " + pIndex);
        ObtainItem obtainItem = obtainItems[pIndex];
        ItemData itemData = ItemPrototype.getItemDataByID(obtainItem.itemID);
        switch ((ItemType)itemData.type)
        {
            case ItemType.equipment:
                EquipmentData equipmentData = EquipmentPrototype.getEquipmentPrototype(GameData.singleTon().equipmentPrototype, itemData.prototypeID);
                // Equipment uses its equipmentType as the slot, and the cell captions treat that
                // as 0, 1 or 2. Skills use slot 3.
                GameData.singleTon().equipSlot = equipmentData.equipmentType;
                PopViewManager.quickLinkToHeroShow();
                break;

            case ItemType.skill:
                GameData.singleTon().equipSlot = 3;
                PopViewManager.quickLinkToHeroShow();
                break;
            default:
                break;
        }
        if (itemData.itemID == ItemID.id_1000010)
        {
            PopViewManager.openCook();
        }
        // Destroy skips this class's closeView, so equipSlot keeps the value set above.
        Destroy(gameObject);
    }

    #region OWTableView Delegate

    public int numberOfCellInTableView(UITable table)
    {

        return obtainItems.Count;
    }

    /// <summary>
    /// Builds one cell by instantiating the prefab under the table and deriving the caption,
    /// quality, markers and button text from the item type. It clamps the level to at least 1 and
    /// subscribes this view's check and choose handlers.
    /// </summary>
    public OWTableViewCell configCellAtIndex(UITable table, int index)
    {
        TipMultiItemCell Cell = NGUITools.AddChild(table.gameObject, Resources.Load("UI/PopViews/TipViews/TipMultiItemCell") as GameObject).GetComponent<TipMultiItemCell>();
        Debugger.print("get 1 item!");
        ObtainItem obtainItem = obtainItems[index];
        ItemData itemData = ItemPrototype.getItemDataByID(obtainItem.itemID);

        string type = string.Empty;
        string name = itemData.itemName;
        // The defaults fit a plain item: quality 0, detail sign shown, no level, function, soul or
        // piece marker, and piece number 1.
        int quality = 0;
        bool hasDetail = true;
        bool hasLevel = false;
        bool hasFunc = false;
        bool isSoul = false;
        bool isPiece = false;
        int pieceNumber = 1;
        switch ((ItemType)itemData.type)
        {
            case ItemType.fortune:
                type = string.Empty;
                hasDetail = false;
                break;
            case ItemType.privilege:
                type = Localization.instance.Get("Type_Privilege");
                break;
            case ItemType.hero:
                HeroData heroData = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype, itemData.prototypeID);
                type = Localization.instance.Get("Type_Hero");
                quality = heroData.quality;
                break;
            case ItemType.heroSoul:
                HeroData heroData2 = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype, itemData.prototypeID);
                type = Localization.instance.Get("Type_HeroSoul");
                quality = heroData2.quality;
                isSoul = true;

                hasDetail = false;
                name += " " + Localization.instance.Get("HeroSoul_Soul");
                break;
            case ItemType.equipment:
                EquipmentData equipmentData = EquipmentPrototype.getEquipmentPrototype(GameData.singleTon().equipmentPrototype, itemData.prototypeID);
                // Equipment types outside 0 to 2 keep an empty caption, which makes the cell hide
                // its caption.
                if (equipmentData.equipmentType == 0)
                {
                    type = Localization.instance.Get("Type_Weapon");
                }
                else if (equipmentData.equipmentType == 1)
                {
                    type = Localization.instance.Get("Type_Armor");
                }
                else if (equipmentData.equipmentType == 2)
                {
                    type = Localization.instance.Get("Type_Ornament");
                }
                quality = equipmentData.quality;
                hasLevel = true;
                hasFunc = true;
                break;
            case ItemType.skill:
                SkillData skillData = SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype, itemData.prototypeID);
                type = Localization.instance.Get("Type_Skill");
                quality = skillData.quality;
                hasLevel = true;
                hasFunc = true;
                break;
            case ItemType.piece:
                PieceData pieceData = PiecePrototype.getPieceDataByID(GameData.singleTon().piecePrototype, itemData.prototypeID);
                SkillData fromSkillData = SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype, pieceData.skillID);
                type = Localization.instance.Get("Type_SkillPiece");
                // A piece reuses its source skill's icon with a "_Piece" suffix, written into
                // itemData before the cell reads it.
                itemData.itemIcon = fromSkillData.iconName + "_Piece";
                quality = fromSkillData.quality;
                isPiece = true;
                pieceNumber = pieceData.order;
                break;
            case ItemType.consumeItem:
                ConsumedItemData consumedItemData = ConsumedItemPrototype.getConsumedItemPrototype(itemData.itemID);
                if (consumedItemData.type == ConsumeItemType.refineMaterial)
                {
                    type = Localization.instance.Get("Type_Material");
                }
                else
                {
                    type = Localization.instance.Get("Type_Tool");
                }
                break;
            default:
                quality = 0;
                break;
        }

        string funcStr = string.Empty;
        // Equipment and skills get the equip caption. The specific item ID gets the look caption
        // and a function button.
        if (itemData.type == (int)ItemType.equipment || itemData.type == (int)ItemType.skill)
        {
            funcStr = Localization.instance.Get("Tip_GoEquip");
        }
        else if (itemData.itemID == ItemID.id_1000010)
        {
            hasFunc = true;
            funcStr = Localization.instance.Get("Tip_GoLook");
        }

        // Show-only mode hides every function button, overriding the choices above.
        if (justShow)
        {
            hasFunc = false;
        }

		// A level below 1, such as 0, is shown as 1.
		Cell.configTipMultiItemCell((ItemType)itemData.type, type, itemData.itemIcon, name, obtainItem.count, quality, Mathf.Clamp(obtainItem.itemLevel, 1, int.MaxValue), hasDetail, hasLevel, hasFunc, funcStr, isSoul, isPiece, pieceNumber);
        Cell.checkEvent += new EventWithInt(checkItem);
        Cell.chooseEvent += new EventWithInt(chooseItem);

        return Cell;
    }

    #endregion OWTableView Delegate
}
