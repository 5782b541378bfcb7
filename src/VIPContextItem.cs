/*
 * Renders one VIP package page and buys it. SetVIPData fills in the icon, price and name, the gold
 * needed and one label row for each description line. Buying shows the waiting indicator and sends
 * a request. Every live cell hears the buyGoodsData event, but only the cell whose goodId matches
 * marks its goods as bought, writes it back into the shared VIP goods list and re-renders.
 */
using UnityEngine;

public class VIPContextItem : PageTableViewCell {
    public UITable InfoTabel;

    public UILabel InfoTitle;

    public UILabel InfoNeedGoods;


    public UISprite VIPPackgeInfoIcon;

    public UILabel VIPPackgeInfoValue;

    public UILabel VIPPackgeName;

    public UIImageButton BuyButton;
    public UIImageButton cantBuyButton;

    int goodId;
    Goods goods;
    void Start() {

        GameData.singleTon().registerEvent(CommandName.buyGoodsData, BuyCallback);
    }

    void OnDestroy() {

        GameData.singleTon().unregisterEvent(CommandName.buyGoodsData, BuyCallback);
    }

    public void SetVIPData(Goods vipGoodsData) {

        goodId = vipGoodsData.goodsID;
        goods = vipGoodsData;

        VipData currentVipData = VipPrototype.getVipDataByLevel(vipGoodsData.level);

        ItemData currentItemData = ItemPrototype.getItemDataByID(vipGoodsData.itemID);


        VIPPackgeInfoIcon.spriteName = currentItemData.itemIcon;
        VIPPackgeInfoValue.text = NounMapper.getShortNumber(vipGoodsData.currentPrice);
        VIPPackgeName.text = currentItemData.itemName;

        // The gold needed for level L is read from level L-1's goldRequired, so a level 3 package
        // shows level 2's value.
        InfoNeedGoods.text = NounMapper.getShortNumber(VipPrototype.getVipDataByLevel(vipGoodsData.level - 1).goldRequired);
        InfoTitle.text = "VIP" + currentVipData.level;
        // Splits on the literal backslash-r-backslash-n text in the description and drops empty
        // pieces.
        string[] varyings = currentVipData.description.Split(new string[] { "\\r\\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        // Old rows are destroyed first so that re-rendering after a purchase doesn't stack
        // duplicate rows.
        foreach (Transform child in InfoTabel.children) {
            Destroy(child.gameObject);
        }
        for (int i = 0; i < varyings.Length; i++) {
            VIPLabelItem item = NGUITools.AddChild(InfoTabel.gameObject, (GameObject)Resources.Load("View_UI/View_VIP/VIPLabelItem")).GetComponent<VIPLabelItem>();
            item.Context.text = varyings[i];
            item.name = "Item" + i;
        }
        // A bought package swaps the buy button for the disabled one.
        if (vipGoodsData.alreadyBought) {
            BuyButton.gameObject.SetActive(false);
            cantBuyButton.gameObject.SetActive(true);
        }
        // Makes the table lay out the newly added rows.
        InfoTabel.repositionNow = true;

    }


    void BuyVIPPackgeAction() {

        PopViewManager.showWaiting(true);
        // Requests a quantity of 1; the waiting indicator is hidden in BuyCallback by the cell
        // whose goodId matches.
        ItemDataRequester.requestBuyGoodsData(goodId, 1);

    }


    void BuyCallback() {

        // All cells share this event, and this guard leaves the other packages untouched.
        if (goodId != GameData.singleTon().buyGoodsId) {
            return;
        }
        goods.alreadyBought = true;

        // Copies the list, replaces each entry with this goodsID by the updated goods, then
        // refills the same list object so everything else holding it sees the change.
        Goods[] allGoods = GameData.singleTon().vipGoodsData.vipGoods.ToArray();

        for (int i = 0; i < allGoods.Length; i++) {

            if (allGoods[i].goodsID == goods.goodsID) {
                allGoods[i] = goods;
            }
        }

        GameData.singleTon().vipGoodsData.vipGoods.Clear();

        GameData.singleTon().vipGoodsData.vipGoods.AddRange(allGoods);


        PopViewManager.showWaiting(false);

        SetVIPData(goods);
    }


    void ShowInfo() {

        ObtainItemMessage message = new ObtainItemMessage();
        // Shows the items contained in the package in a multi-item tip.
        message.obtainItems = goods.items;
        PopViewManager.showTipMultiItemView(message, true);
    }



}
