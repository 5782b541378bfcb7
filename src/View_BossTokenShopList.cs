/*
 * Shows the boss-token shop as a paged table, handles swipes to turn pages, and runs the detail
 * and purchase flow. initView asks the server for the shop list, and the data layer's shop event
 * calls refreshList, which stores the goods and reloads the table. Each cell's check event opens a
 * detail view for its item, and its choose event requests goods details, answered by
 * goodsDetailBack with a confirmation tip whose OK calls sureBuy. While a detail view or tip is
 * open, turningEnable blocks swipes, and that popup's closeEvent turns them back on.
 */
using System.Collections.Generic;
using UnityEngine;

public class View_BossTokenShopList : BaseView, PageTableViewDelegate {

    public PageTableView shopTable;
    public UILabel labelBossToken;
    public UILabel labelPage;
    private List<BossTokenGoods> goods;
    /// <summary>
    /// Index of the goods entry whose details were last requested; goodsDetailBack and sureBuy read
    /// it, so choose must set it before the detail reply arrives.
    /// </summary>
    private int curIndex = -1;
    private bool turningEnable = true;

    void OnEnable(){
        // Gesture and data handlers are attached only while the view is enabled and detached in
        // OnDisable, so a hidden view gets no replies or swipes.
        FingerGestures.OnSwipe += swipeToTurnPage;
        GameData.singleTon().registerEvent(CommandName.playerData, refreshBossToken);
        GameData.singleTon().registerEvent(CommandName.bossTokenShopData, refreshList);
        GameData.singleTon().registerEvent(CommandName.bossTokenGoodsDetailData, goodsDetailBack);
    }
    void OnDisable(){
        FingerGestures.OnSwipe -= swipeToTurnPage;
        GameData.singleTon().unregisterEvent(CommandName.playerData, refreshBossToken);
        GameData.singleTon().unregisterEvent(CommandName.bossTokenShopData, refreshList);
        GameData.singleTon().unregisterEvent(CommandName.bossTokenGoodsDetailData, goodsDetailBack);
    }

    public override void initView (){
        base.initView();
        this.transform.localPosition = new Vector3(0, 0, -500);

        this.shopTable.setDelegate(this, 4, 1);
        // The waiting indicator shown here is hidden in refreshList when the shop data event
        // fires.
        this.requestBossTokenShop();
        this.refreshBossToken();
    }

    private void requestBossTokenShop(){
        PopViewManager.showWaiting(true);
        BossDataRequester.requestBossTokenShopData();
    }

    private void refreshBossToken(){
        this.labelBossToken.text = NounMapper.getShortNumber(GameData.singleTon().playerData.bossToken);
    }

    private void refreshList(){
        PopViewManager.showWaiting(false);
        this.goods = GameData.singleTon().bossTokenShopData.goods;
        this.shopTable.reloadData();
    }

    private void swipeToTurnPage (Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity){

        if(!this.turningEnable){
            return;
        }

        // Swipes that start in the top or bottom 15% of the screen are ignored; on a
        // 1000-pixel-high screen only starts between y 150 and 850 turn pages.
        if(startPos.y > Screen.height * 0.85f || startPos.y < Screen.height * 0.15f){
            return;
        }

        // A left swipe goes to the next page and a right swipe to the previous one.
        if(direction == FingerGestures.SwipeDirection.Left){
            this.shopTable.nextPage();
        }else if(direction == FingerGestures.SwipeDirection.Right){
            this.shopTable.lastPage();
        }
    }
        
    private void enableTurn (){
        this.turningEnable = true;
    }

    private void disableTurn (){
        this.turningEnable = false;
    }

    private void check(int pIndex){

        BossTokenGoods goods = this.goods[pIndex];
        ItemData itemData = ItemPrototype.getItemDataByID(goods.itemID);

        BaseView detailView = null;
        // Each item type is resolved through its own prototype table; types with no case leave
        // detailView null, so page turning stays enabled.
        switch((ItemType)itemData.type){
            case ItemType.hero:
            HeroData heroData = HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype, itemData.prototypeID);
            //创造基础属性
            HeroAttribute attribute;
            // The hero detail gets a fresh attribute set built from the prototype's initial AP,
            // DP, HP and MP.
            attribute = new HeroAttribute();
            attribute.ap = heroData.initialAP;
            attribute.dp = heroData.initialDP;
            attribute.hp = heroData.initialHP;
            attribute.mp = heroData.initialMP;
            //创建数据
            detailView = PopViewManager.openView_HeroDetail(heroData.heroID, 1, attribute, string.Empty, string.Empty, false);
            break;
            case ItemType.equipment:
            EquipmentData equipmentData = EquipmentPrototype.getEquipmentPrototype( GameData.singleTon().equipmentPrototype, itemData.prototypeID);
            // The equipment detail is passed half of the prototype's costMoney.
            detailView = PopViewManager.openView_EquipmentDetail(equipmentData.equipmentID, 1, 0, equipmentData.costMoney/2, string.Empty, string.Empty, false, false);
            break;
            case ItemType.skill:
            SkillData skillData = SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype, itemData.prototypeID);
            detailView = PopViewManager.openView_SkillDetail(skillData.skillID, 1, string.Empty, string.Empty, false, false);
            break;
            case ItemType.piece:
            PieceData pieceData = PiecePrototype.getPieceDataByID(GameData.singleTon().piecePrototype, itemData.prototypeID);
            // A piece is shown through the detail of the skill its piece record points to.
            SkillData piecedSkillData = SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype, pieceData.skillID);
            detailView = PopViewManager.openView_SkillDetail(piecedSkillData.skillID, 1, string.Empty, string.Empty, false, false);
            break;
            case ItemType.fortune:
            case ItemType.consumeItem:
            case ItemType.privilege:
            detailView = PopViewManager.openView_ItemDetail(itemData.itemName, itemData.itemIcon, itemData.itemDescription,0);
            break;
            default:
            break;

        }

        if(detailView != null){
            this.disableTurn();
            // The popup is placed 100 units nearer than this view on z; with this view at -500 it
            // lands at -600.
            detailView.transform.localPosition = new Vector3(0, 0, this.transform.localPosition.z - 100);
            // Re-enabling turns on close pairs with the disableTurn call above.
            detailView.closeEvent += this.enableTurn;
        }

    }

    private void choose(int pIndex){
        this.curIndex = pIndex;
        PopViewManager.showWaiting(true);
        BossDataRequester.requestBossTokenGoodsDetailData(this.goods[pIndex].goodsID);
    }

    private void goodsDetailBack (){
        PopViewManager.showWaiting(false);
        this.disableTurn();
        // curIndex was set by choose before the detail request was sent.
        BossTokenGoods goods = this.goods[curIndex];

        ItemData itemData = ItemPrototype.getItemDataByID(goods.itemID);
        string itemName = NounMapper.getColorStrByQuality(ItemPrototype.getQualityByID(itemData.itemID)) + "[" + itemData.itemName + "]";

        string message = string.Empty;
        // Each detail message becomes one line starting with the quality-colored item name in
        // brackets, then the message in white ([FFFFFF]).
        foreach(string detailMessage in GameData.singleTon().bossTokenGoodsDetailData.detailMessages){
            message += itemName + "  [FFFFFF]" + detailMessage + "\r\n";
        }

        TipChooseView tipView = PopViewManager.showTipChoose(string.Format(Localization.instance.Get("Boss_BuyTokenGoods"),message), 
                                                             Localization.instance.Get("Boss_Exchange"), string.Empty);
        // Confirming starts the purchase for the same curIndex, and closing the tip turns swipes
        // back on.
        tipView.sureEvent += this.sureBuy;
        tipView.closeEvent += this.enableTurn;
    }

    private void sureBuy(){
        PopViewManager.showWaiting(true);
        BossDataRequester.requestBossBuyTokenGoodsData(this.goods[curIndex].goodsID);
    }

    public int numberOfCellInTableView (PageTableView pPageTable){
        return this.goods.Count;
    }

    public PageTableViewCell configCellAtIndex (PageTableView pPageTable, int pIndex){
        // A new cell is loaded from Resources and instantiated for every index the table asks for,
        // and its events are wired to this view's handlers.
        View_BossTokenShopCell cell = ((GameObject)GameObject.Instantiate(Resources.Load("View_UI/View_Battles/View_Boss/View_BossTokenShopList/View_BossTokenShopCell"))).GetComponent<View_BossTokenShopCell>();
            cell.configView_BossTokenShopCell(this.goods[pIndex]);
            cell.checkEvent += this.check;
            cell.chooseEvent += this.choose;
        return cell;
    }

    public void finishLoad (PageTableView pPageTable, int pNullCount){
        if(this.shopTable.totalPage > 0){
            // Shows the current page over the total; with no pages the label falls back to "0/0".
            this.labelPage.text = this.shopTable.currentPageIndex + "/" + this.shopTable.totalPage;
        }else{
            this.labelPage.text = "0/0";
        }
    }
}
