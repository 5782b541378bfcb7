/*
 * Fills one boss-token shop cell from a goods record and passes the player's clicks back to the
 * owning list. The configure method looks up the item by its ID to get the icon atlas, sprite and
 * quality color, and copies the name, price and description straight from the goods. The choose
 * and check handlers raise events carrying the cell's mIndex, which the list uses to find the
 * goods entry.
 */
using UnityEngine;

public class View_BossTokenShopCell : PageTableViewCell {

    public UISprite spriteItemIcon;
    public UILabel labelName;
    public UILabel labelPrice;
    public UILabel labelDescription;
    public UILabel labelUnavailable;
    public UIButtonMessage checkBM;
    public GameObject checkSign;
    public GameObject chooseButton;

    public void configView_BossTokenShopCell(BossTokenGoods pGoods){
        ItemData itemData = ItemPrototype.getItemDataByID(pGoods.itemID);
        this.spriteItemIcon.atlas = ResourceLoader.loadAtlasByItemType((ItemType)itemData.type);
        this.spriteItemIcon.spriteName = itemData.itemIcon;

        this.labelName.text = pGoods.goodsName;
        this.labelName.color = NounMapper.getColorByQuality(ItemPrototype.getQualityByID(itemData.itemID));
        this.labelPrice.text = pGoods.price.ToString();
        this.labelDescription.text = pGoods.goodsInformation;

        // When the item's type value is 1, the check sign is hidden and the check control's button
        // message is turned off, so this cell offers no detail view.
        if(itemData.type == 1){
            this.checkSign.SetActive(false);
            this.checkBM.enabled = false;
        }
    }

    public void setChooseEnable(bool pEnabled){
        // Turning the button message on or off decides whether clicks reach the choose handler;
        // the image names only change the look to match.
        this.chooseButton.GetComponent<UIButtonMessage>().enabled = pEnabled;
        if(pEnabled){
            this.chooseButton.GetComponent<UIImageButton>()
                .setImageName("button_1", "button_1_liang");
        }else{
            this.chooseButton.GetComponent<UIImageButton>()
                .setImageName("button_1_off", "button_1_off");
        }
    }

    public event EventWithInt chooseEvent;
    private void choose(){

        if(this.chooseEvent != null){
            this.chooseEvent(this.mIndex);
        }
    }

    public event EventWithInt checkEvent;
    private void check(){

        if(this.checkEvent != null){
            this.checkEvent(this.mIndex);
        }
    }

}
