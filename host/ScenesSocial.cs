// The social area's scene parts: the ActivityScene (the activities ActivityManager switches by activityIndex) and
// what land_0 holds for it: the caravans on the map, the archery draw panel, the prize-pool panel, the notices.
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        // ActivityScene: activities in the order of GameData.activityIndex: 0 destination, 1 merit, 2 gold tree,
        // 3 demand, 4 visit emperor, 5 declare war, 6 cook, 7 marry; each starts inactive, ActivityManager shows one.
        static void activity()
        {
            GameObject root = begin("ActivityScene");
            ActivityManager manager = root.AddComponent<ActivityManager>();
            manager.root = root;
            manager.activities = new GameObject[]
            {
                child(root, "View_DestinationList"), child(root, "View_MeritList"), child(root, "GoldTreeScene"), child(root, "DemandScene"),
                child(root, "VisitEmperorScene"), child(root, "DeclareWarScene"), child(root, "CookScene"), child(root, "MarryScene")
            };
            manager.notificationSigns = children(root, "activitySign", manager.activities.Length);
            foreach (GameObject a in manager.activities)
            {
                a.SetActive(false);
            }
            // the activities' buttons send their index
            for (int i = 0; i < manager.activities.Length; i++)
            {
                UIButtonMessage activityButton = add<UIButtonMessage>(root, "activityButton_" + i);
                activityButton.target = root;
                activityButton.functionName = "chooseActivityByStr";
                activityButton.message = i.ToString();
            }
            manager.activities[0].AddComponent<View_DestinationList>().destinationTable = add<PageTableView>(manager.activities[0], "destinationTable");
            manager.activities[1].AddComponent<View_MeritList>().meritTable = add<PageTableView>(manager.activities[1], "meritTable");
            View_DestinationCell destinationCell = prefab<View_DestinationCell>("View_UI/View_Activities/View_Destination/View_DestinationCell");
            View_MeritCell meritCell = prefab<View_MeritCell>("View_UI/View_Activities/View_Merit/View_MeritCell");
            if (meritCell.stateSigns == null)
            {
                destinationCell.stateSigns = taskSigns(destinationCell);
                meritCell.stateSigns = taskSigns(meritCell);
            }
            button(manager.activities[2], "buttonShake", manager.activities[2], "shakeTree");
            manager.activities[2].AddComponent<GoldTreeScene>();
            // the demand's first screen (the day's times, the button that rolls a result) and its result part (the
            // rolling cells, the multiple, the reward, the cost of a change under its own parent, change and take)
            DemandScene demand = manager.activities[3].AddComponent<DemandScene>();
            demand.multiSign = children(demand.detailPart, "multiSign", 3);
            demand.rewards = new View_BanditCell[5];
            for (int i = 0; i < demand.rewards.Length; i++)
            {
                demand.rewards[i] = add<View_BanditCell>(demand.detailPart, "reward_" + i);
                demand.rewards[i].spriteRewards1 = new UISprite[0];
                demand.rewards[i].spriteRewards2 = new UISprite[0];
            }
            parent(demand.checkPart, demand.labelDemandTimes, demand.labelNextVipTimes);
            button(demand.checkPart, "buttonDemand", demand.gameObject, "changeResult");
            parent(demand.detailPart, demand.labelDemandTimes2, demand.labelFreeTimes, demand.labelMultiple, demand.labelReward, demand.demandMask);
            parent(child(demand.detailPart, "costPart"), demand.labelCost);
            button(demand.detailPart, "buttonChange", demand.gameObject, "changeResult");
            button(demand.detailPart, "buttonTake", demand.gameObject, "executeDemand");
            demand.detailPart.SetActive(false);
            demand.demandMask.SetActive(false);
            // the visit and the retrieve sit in their parts, the declaration in its part, shown by the day's state
            VisitEmperorScene visit = manager.activities[4].AddComponent<VisitEmperorScene>();
            button(visit.visitPart, "buttonVisit", visit.gameObject, "visit");
            button(visit.visitBrokenPart, "buttonRetrieve", visit.gameObject, "retrieve");
            DeclareWarScene declare = manager.activities[5].AddComponent<DeclareWarScene>();
            button(declare.declarePart, "buttonDeclare", declare.gameObject, "declare");
            CookScene cook = manager.activities[6].AddComponent<CookScene>();
            cook.wineTable = add<OWTableView>(cook.gameObject, "wineTable");
            cook.starSign = add<StarSignView>(cook.gameObject, "starSign");
            cook.starSign.stars = children(cook.starSign.gameObject, "star", 5);
            cook.chooseButton = add<UIImageButton>(cook.gameObject, "chooseButton");
            buttonOn(cook.chooseButton.gameObject, cook.gameObject, "showHeroBoard");
            // the give part, shown once a hero is chosen, cooks the chosen wine for it; the board's hero cells and the
            // wine cells are chosen by a tap
            buttonOn(child(cook.givePart, "buttonGive"), cook.gameObject, "excuteCook").message = "1";
            cook.givePart.SetActive(false);
            foreach (string cell in new[] { "ArmyHeroCell", "WineCell" })
            {
                GameObject cellPrefab = (GameObject)Resources.Load("View_UI/View_Activities/View_Cook/" + cell);
                if (cellPrefab.GetComponent<UIButtonMessage>() == null)
                {
                    cellPrefab.AddComponent<UIButtonMessage>().functionName = "choose";
                }
            }
            cook.armyHeroPositions = new Transform[8];
            for (int i = 0; i < 8; i++)
            {
                cook.armyHeroPositions[i] = child(cook.gameObject, "heroPosition_" + i).transform;
            }
            MarryScene marry = manager.activities[7].AddComponent<MarryScene>();
            marry.skills = children(marry.gameObject, "skill", 3);
            marry.skillIcons = new UISprite[3];
            marry.skillLevels = new UILabel[3];
            for (int i = 0; i < 3; i++)
            {
                marry.skillIcons[i] = marry.skills[i].AddComponent<UISprite>();
                marry.skillLevels[i] = add<UILabel>(marry.skills[i], "skillLevel_" + i);
            }
            button(marry.gameObject, "buttonChooseSkills", marry.gameObject, "openSkillChoose");
            button(marry.guessStart, "buttonStartGuess", marry.gameObject, "startGuess");
            button(marry.gameObject, "buttonDouble", marry.gameObject, "setDouble");
            GameObject bride = (GameObject)Resources.Load("View_UI/View_Activities/View_Marry/View_BrideCard");
            if (bride.GetComponent<UIButtonMessage>() == null)
            {
                bride.AddComponent<UIButtonMessage>().functionName = "choose";
                bride.AddComponent<BrideCardPlace>();
            }
            // the way back to the map
            button(root, "buttonBack", root, "exit");
            root.SetActive(true);
        }

        // A task cell's state signs (0 to take, 1 taken, 2 not reached); the first holds the choose button.
        static GameObject[] taskSigns(PageTableViewCell pCell)
        {
            GameObject[] signs = parts(pCell.gameObject, "stateSign", 3);
            UIButtonMessage choose = part<UIButtonMessage>(signs[0], "chooseButton");
            choose.target = pCell.gameObject;
            choose.functionName = "choose";
            return signs;
        }

        const int treasureLayer = 9;

        // land_0's social parts: two caravans (a land one and a water one) under TreasureManager, whose prefabs patrol
        // and take taps; the archery draw panel behind FM.ShootRewardUI; AddMoneySrc (the prize pool) on FM.AddMoneyObj
        // with its tabs; the scrolling notices; and the tables and tabs of the item tip, announcement and chat prefabs.
        static void landSocial(GameObject pRoot, FunctionManager pFunc)
        {
            TreasureManager treasures = add<TreasureManager>(pRoot, "TreasureManager");
            treasures.treasures = new TreasureElement[2];
            for (int i = 0; i < treasures.treasures.Length; i++)
            {
                treasures.treasures[i] = add<TreasureElement>(treasures.treasureContainer.gameObject, "treasure_" + i);
                treasures.treasures[i].index = i;
                treasures.treasures[i].landform = i == 0 ? Landform.land : Landform.water;
            }
            foreach (string path in new string[] { "Treasure/treasure_carriage", "Treasure/treasure_ship" })
            {
                GameObject model = (GameObject)Resources.Load(path);
                if (model.GetComponent<PatrolMoving>() == null)
                {
                    model.AddComponent<PatrolMoving>();
                    model.AddComponent<BoxCollider>();
                    model.layer = treasureLayer;
                }
            }
            // the clicker's ray takes the caravans' layer
            pFunc.treas.layerMask = 1 << treasureLayer;

            ShootRewardScene shoot = pFunc.ShootRewardUI.AddComponent<ShootRewardScene>();
            shoot.spriteRewards = new UISprite[8];
            for (int i = 0; i < shoot.spriteRewards.Length; i++)
            {
                shoot.spriteRewards[i] = add<UISprite>(shoot.gameObject, "reward_" + i);
            }
            shoot.tabView = add<TabView>(shoot.gameObject, "tabView");
            shoot.tabView.tabs = new UIImageButton[3];
            for (int i = 0; i < 3; i++)
            {
                shoot.tabView.tabs[i] = add<UIImageButton>(shoot.tabView.gameObject, "tab_" + i);
                UIButtonMessage message = shoot.tabView.tabs[i].gameObject.AddComponent<UIButtonMessage>();
                message.target = shoot.tabView.gameObject;
                message.functionName = "chooseTab";
                message.message = i.ToString();
            }
            // the start shows the shoot and the cancel (ShootRewardScene switches the three); the close goes back to the map
            GameObject[] shots = { shoot.startButton, shoot.shootButton, shoot.cancelButton };
            string[] shotMethods = { "startShoot", "shootOne", "cancelShoot" };
            for (int i = 0; i < shots.Length; i++)
            {
                buttonOn(shots[i], shoot.gameObject, shotMethods[i]);
                shots[i].SetActive(i == 0);
            }
            button(shoot.gameObject, "buttonClose", pFunc.gameObject, "ExitShootReward");
            shoot.rollingRewardView = add<RollingRewardView>(shoot.gameObject, "rollingRewardView");
            shoot.rollingRewardView.spriteRewards1 = new UISprite[0];
            shoot.rollingRewardView.spriteRewards2 = new UISprite[0];
            pFunc.ShootRewardUI.SetActive(false);

            AddMoneySrc money = pFunc.AddMoneyObj.AddComponent<AddMoneySrc>();
            money.Tagobjs = children(money.gameObject, "tag", 4);
            foreach (GameObject tag in money.Tagobjs)
            {
                Tabscr tab = tag.AddComponent<Tabscr>();
                tab.Objs = children(tag, "item", 4);
                tab.Poss = new GameObject[4];
                tab.Nums = new UILabel[4];
                tab.Names = new UILabel[4];
                for (int i = 0; i < 4; i++)
                {
                    tab.Poss[i] = add<UISprite>(tab.Objs[i], "icon").gameObject;
                    tab.Nums[i] = add<UILabel>(tab.Objs[i], "count");
                    tab.Names[i] = add<UILabel>(tab.Objs[i], "name");
                }
            }
            money.Bnts = children(money.gameObject, "bnt", 4);

            add<View_Notice>(pRoot, "View_Notice");
            socialTipView();
            View_AnnounceList board = ((GameObject)Resources.Load("View_UI/View_Announce/View_AnnounceList")).GetComponent<View_AnnounceList>();
            if (board.boardTable == null)
            {
                board.boardTable = add<OWTableView>(board.gameObject, "boardTable");
            }
            View_ChatList chat = ((GameObject)Resources.Load("View_UI/View_Chat/View_ChatList")).GetComponent<View_ChatList>();
            if (chat.chatTable == null)
            {
                chat.chatTable = add<OWTableView>(chat.gameObject, "chatTable");
                chat.tabView = tabView(chat.gameObject, 1);
                chat.cdBar = add<UISlider>(chat.gameObject, "cdBar");
                chat.cdBar.gameObject.AddComponent<SliderController>();
            }
        }

        // The item tip (8007 and the rewards) lists the items in a table, with four empty cells to show; a cell's type
        // label sits in a part of its own, hidden for silver and gold.
        static void socialTipView()
        {
            TipMultiItemView tip = ((GameObject)Resources.Load("UI/PopViews/TipViews/TipMultiItemView")).GetComponent<TipMultiItemView>();
            if (tip.itemTable == null)
            {
                tip.itemTable = add<OWTableView>(tip.gameObject, "itemTable");
                tip.nullCells = children(tip.gameObject, "nullCell", 4);
                TipMultiItemCell cell = prefab<TipMultiItemCell>("UI/PopViews/TipViews/TipMultiItemCell");
                parent(part(cell.gameObject, "typePart"), cell.labelType);
            }
        }
    }

    // A bride card is named by its place in the row (MarryScene lays card i at x = -150 + 150 i): brideCard_<i>, so a
    // tap reaches the card the player means.
    public class BrideCardPlace : MonoBehaviour
    {
        void Start()
        {
            name = "brideCard_" + Mathf.RoundToInt((transform.localPosition.x + 150f) / 150f);
        }
    }
}
