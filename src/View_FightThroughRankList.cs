/*
 * Shows the fight-through rankings in tabs and lets the player open a listed player's profile.
 * Choosing a tab maps its index through heroNumbers and requests that ranking, and the ranking
 * data event calls refreshList, which stores the players and reloads the table. Clicking a row
 * requests that player's data, and the check-player event then sets the isCheckPlayer flag and
 * loads the check scene. Data handlers are attached only while the view is enabled.
 */
using System.Collections.Generic;

public class View_FightThroughRankList: BaseView, OWTableViewDelegate{

    public OWTableView rankTable;
    public TabView tabView;

    private List<FightThroughRankPlayer> rankPlayers;
    /// <summary>
    /// Tab index to the hero count sent with the ranking request: tab 0 asks for 5, tab 3 for 8.
    /// </summary>
    private int[] heroNumbers = new int[]{5, 6, 7, 8};

    void OnEnable(){
        GameData.singleTon().registerEvent(CommandName.fightThroughRankData, refreshList);
        GameData.singleTon().registerEvent(CommandName.checkPlayerData, topPlayerInforBack);
    }

    void OnDisable(){
        GameData.singleTon().unregisterEvent(CommandName.fightThroughRankData, refreshList);
        GameData.singleTon().unregisterEvent(CommandName.checkPlayerData, topPlayerInforBack);
    }

    public override void initView (){
        base.initView();
        this.transform.localPosition = new UnityEngine.Vector3(0, 0, -1000);

        // The tab handler is attached before the first tab is set, so any chooseEvent raised by
        // setChoosedTab already reaches chooseTab.
        this.tabView.chooseEvent += this.chooseTab;
        this.tabView.setChoosedTab(0, false);
    }

    private void chooseTab(int pIndex){
        PopViewManager.showWaiting(true);
        // Table rolling is stopped before the new request, ahead of the reload in refreshList.
        this.rankTable.stopRolling();
        FightThroughRankDataHandler.requestFightThroughRankData(this.heroNumbers[pIndex]);
    }

    private void refreshList(){
        PopViewManager.showWaiting(false);
        this.rankPlayers = GameData.singleTon().fightThroughRankData.rankPlayers;

        // The delegate is set on every refresh, just before the reload reads rankPlayers through
        // it.
        this.rankTable.setDelegate(this);
        this.rankTable.reloadData();
    }

    private void checkTopPlayer(int pIndex){
        PopViewManager.showWaiting(true);
        CommonDataRequester.requestCheckPlayerData(this.rankPlayers[pIndex].playerID);
    }

    private void topPlayerInforBack(){
        GameData.singleTon().isCheckPlayer = true;
        // The scene change relies on the check-player data having been stored before this event
        // fires.
        GameData.singleTon().currentSceneMgr.loadScene("CheckScene");
    }

    public int numberOfCellInTableView (UITable table){
        return this.rankPlayers.Count;
    }

    public OWTableViewCell configCellAtIndex (UITable table, int index){
        // Each cell is loaded from Resources and added as a child of the table's game object.
        View_FightThroughRankCell cell = NGUITools.AddChild(table.gameObject, (UnityEngine.GameObject)UnityEngine.Resources.Load("View_UI/View_Battles/View_FightThrough/View_FightThroughRankCell")).GetComponent<View_FightThroughRankCell>();
        cell.configView_FightThroughRankCell(this.rankPlayers[index]);
        cell.clickEvent += this.checkTopPlayer;                
        return cell;
    }

}
