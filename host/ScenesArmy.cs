// The start, army part: the arrangement board of land_0 (ArmyMaster with its eight seats) and the roll to it, the
// hero views' prefabs, the recruit scene "qiujiang" and CheckScene's seats, as the scene and prefab files held them.
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        // The board: eight seats, each with its seat buttons (addHeroButton taps ArrangeSeat.addHero), locks, labels
        // and signs; the faders carry a renderer for their material. The seats stand on the board (boardAniCom), their
        // heroes on layer 19, which the board's tap and drag rays take (`drag <hero> <hero>` switches their seats); the
        // shown army (showedCharacters) hides under it.
        static void armyBoard(FunctionManager pFunc)
        {
            ArmyMaster army = add<ArmyMaster>(pFunc.gameObject, "ArmyMaster");
            army.funcMgr = pFunc;
            heroViews();
            heroShowView();
            heroStarView();
            heroCheckView();
            armyRoll();
            pFunc.armyMaster = army;
            army.dragTapCom = add<ArmyDragTapComponent>(army.gameObject, "dragTap");
            army.dragTapCom.layerMask = 1 << 19;
            army.dragTapCom.isDragEnable = true;
            army.showedCharacters = pFunc.showedCharacters;
            army.seats = new Transform[8];
            army.opButtons = new ArrangeSeat[8];
            army.locks = children(army.lockContainer, "lock", 8);
            army.openLabels = children(army.openLabelContainer, "openLabel", 8);
            army.checkSigns = children(army.checkSignContainer, "checkSign", 8);
            for (int i = 0; i < 8; i++)
            {
                army.seats[i] = child(army.boardAniCom.gameObject, "armySeat_" + i).transform;
                ArrangeSeat seat = add<ArrangeSeat>(army.gameObject, "arrangeSeat_" + i);
                UIButtonMessage message = seat.addHeroButton.AddComponent<UIButtonMessage>();
                message.target = seat.gameObject;
                message.functionName = "addHero";
                seat.gameObject.SetActive(false);
                army.opButtons[i] = seat;
            }
            army.numberLabel.gameObject.transform.parent = army.numberPart.transform;
            army.seatSign = fader(army.gameObject, "seatSign");
            army.maskFader = fader(army.gameObject, "maskFader");
            army.effectFader = fader(army.gameObject, "effectFader");
            army.boardAniCom.gameObject.SetActive(false);
            army.returnBtn.AddComponent<UIButtonMessage>().target = army.gameObject;
            army.returnBtn.GetComponent<UIButtonMessage>().functionName = "hideBoard";
            foreach (GameObject g in new[] { army.returnBtn, army.numberPart, army.lockContainer, army.openLabelContainer, army.checkSignContainer })
            {
                g.SetActive(false);
            }
        }

        // Recruiting: three modes (`tap buttonRecruit_<0|1|2>`), their free counts, prices and times; the
        // result with its buttons (goOnBoard, recruitAgain) and the way back (buttonBack).
        static void recruitScene()
        {
            GameObject root = begin("qiujiang");
            RecruitScene scene = root.AddComponent<RecruitScene>();
            foreach (UILabel gold in new[] { scene.lowGold, scene.mediumGold, scene.highGold })
            {
                gold.transform.parent = child(scene.bottom, gold.name + "Price").transform;
            }
            // the three modes' buttons send the mode
            for (int i = 0; i < 3; i++)
            {
                buttonOn(child(scene.bottom, "buttonRecruit_" + i), root, "recruit").message = i.ToString();
            }
            parent(scene.bottom, scene.lowfreeCount, scene.mediumFreeCount, scene.highFreeCount, scene.lowTime, scene.mediumTime, scene.highTime);
            scene.stars = children(scene.result, "star", 5);
            scene.characters = new TweenPosition[3];
            for (int i = 0; i < 3; i++)
            {
                scene.characters[i] = add<TweenPosition>(root, "character_" + i);
            }
            parent(scene.result, scene.resultLabel, scene.nameLabel, scene.JoinButton);
            UIButtonMessage join = scene.JoinButton.gameObject.AddComponent<UIButtonMessage>();
            join.target = root;
            join.functionName = "goOnBoard";
            button(scene.result, "buttonRecruitAgain", root, "recruitAgain");
            button(scene.backButtonTrans.gameObject, "buttonBack", root, "backToMainScene");
            scene.result.SetActive(false);
            // the recruited hero acts: its prefab names its clips
            foreach (HeroData hero in GameData.singleTon().heroPrototype.heros)
            {
                HeroStandBy model = prefab<HeroStandBy>("Characters/" + NounMapper.getModelNameByID(hero.modelID, false));
                if (model != null && model.actionName == null)
                {
                    model.idleName = "idle";
                    model.actionName = "show";
                }
            }
            root.SetActive(true);
        }

        // CheckScene's seats: the other player's army (TopArmyShower); a tap on a hero (a thing) opens it.
        static void checkArmy(GameObject pRoot)
        {
            TopArmyShower army = add<TopArmyShower>(pRoot, "TopArmyShower");
            army.clickPlay = add<ClickPlayAnimation>(pRoot, "ClickPlayAnimation");
            army.clickPlay.layerMask = 1 << characterLayer;
            army.seatsManager = add<SeatsManager>(army.gameObject, "SeatsManager");
            army.seatsManager.seatsForOne = seats(army.seatsManager, 1);
            army.seatsManager.seatsForTwo = seats(army.seatsManager, 2);
            army.seatsManager.seatsForFour = seats(army.seatsManager, 4);
            army.seatsManager.seatsForSix = seats(army.seatsManager, 6);
            army.seatsManager.seatsForEight = seats(army.seatsManager, 8);
        }

        // The rolls to the army (TopManager.rollArrange) and to the map (rollMap): their prefabs "Others/RollRight" and
        // "Others/RollLeft" hold the ReelCamerist, whose scroll tween ends the roll.
        static void armyRoll()
        {
            foreach (string path in new[] { "Others/RollRight", "Others/RollLeft" })
            {
                GameObject roll = (GameObject)Resources.Load(path);
                if (roll.GetComponent<ReelCamerist>() != null)
                {
                    continue;
                }
                ReelCamerist reel = roll.AddComponent<ReelCamerist>();
                reel.fader = part(roll, "fader").AddComponent<ColorFader>();
                reel.fader.gameObject.AddComponent<MeshRenderer>();
                reel.fader.colorName = "_TintColor";
                reel.scrollTweenPos.eventReceiver = roll;
                reel.scrollTweenPos.callWhenFinished = "rollOver";
                // the tweens wait, off, until startRoll plays them after the fade
                reel.reelTweenPos.enabled = false;
                reel.scrollTweenPos.enabled = false;
            }
        }

        // The hero views' placeholder prefabs, as their inspectors wired them: the list's page table and tabs, the
        // cells' star and seat signs and buttons.
        static void heroViews()
        {
            View_HeroList list = prefab<View_HeroList>("View_UI/View_Heroes/View_HeroList/View_HeroList");
            if (list.heroTable == null)
            {
                list.heroTable = part<PageTableView>(list.gameObject, "heroTable");
                list.tabView = tabView(list.gameObject, 2);
                list.nullCells = parts(list.gameObject, "nullCell", 4);
            }
            View_HeroCell cell = prefab<View_HeroCell>("View_UI/View_Heroes/View_HeroList/View_HeroCell");
            if (cell.starSign == null)
            {
                cell.starSign = armyStars(cell.gameObject);
                cell.positionSign = part<PositionSignView>(cell.gameObject, "positionSign");
                cell.positionSign.positionSigns = parts(cell.positionSign.gameObject, "positionSign", 8);
                cell.checkButton.target = cell.gameObject;
                cell.checkButton.functionName = "check";
                UIButtonMessage choose = part<UIButtonMessage>(cell.gameObject, "chooseButton");
                choose.target = cell.gameObject;
                choose.functionName = "choose";
            }
            View_HeroImpart impart = prefab<View_HeroImpart>("View_UI/View_Heroes/View_HeroImprove/View_HeroImpart");
            if (impart.targetStarSign == null)
            {
                impart.targetStarSign = armyStars(impart.targetHero);
                impart.sourceStarSign = armyStars(impart.sourceHero);
                parent(impart.toLevelPart, impart.toLevel);
            }
            View_HeroMultipleChoose multiple = prefab<View_HeroMultipleChoose>("View_UI/View_Heroes/View_HeroMultipleChoose/View_HeroMultipleChoose");
            if (multiple.heroTable == null)
            {
                multiple.heroTable = part<PageTableView>(multiple.gameObject, "heroTable");
                View_HeroMultipleCell multipleCell = prefab<View_HeroMultipleCell>("View_UI/View_Heroes/View_HeroMultipleChoose/View_HeroMultipleCell");
                multipleCell.starSign = armyStars(multipleCell.gameObject);
                multipleCell.positionSign = part<PositionSignView>(multipleCell.gameObject, "positionSign");
                multipleCell.positionSign.positionSigns = parts(multipleCell.positionSign.gameObject, "positionSign", 8);
                multipleCell.gameObject.AddComponent<UIButtonMessage>().functionName = "choose";
            }
            View_HeroSoulCell soulCell = prefab<View_HeroSoulCell>("View_UI/View_Heroes/View_HeroList/View_HeroSoulCell");
            if (soulCell.starSign == null)
            {
                soulCell.starSign = armyStars(soulCell.gameObject);
                UIButtonMessage message = soulCell.chooseButton.gameObject.AddComponent<UIButtonMessage>();
                message.target = soulCell.gameObject;
                message.functionName = "choose";
            }
        }

        // The hero show: its tabs (0 detail, 1 relations, 2 train, 3 reincarnate), the train part (its change labels in
        // the part the view hides) and the reincarnate part,
        // equipment and skill slots (three each, each a button to its clickSlot), the signs.
        static void heroShowView()
        {
            View_HeroShow show = prefab<View_HeroShow>("View_UI/View_Heroes/View_HeroShow/View_HeroShow");
            if (show == null || show.tabView != null)
            {
                return;
            }
            show.tabView = tabView(show.gameObject, 4);
            show.starSign = armyStars(show.gameObject);
            show.positionSign = part<PositionSignView>(show.gameObject, "positionSign");
            show.positionSign.positionSigns = parts(show.positionSign.gameObject, "positionSign", 8);
            show.reincarnateSigns = parts(show.gameObject, "reincarnateSign", 5);
            show.relationNameLabels = new UILabel[3];
            show.relationDetailLabels = new UILabel[3];
            for (int i = 0; i < 3; i++)
            {
                show.relationNameLabels[i] = part<UILabel>(show.relationPart, "relationName_" + i);
                show.relationDetailLabels[i] = part<UILabel>(show.relationPart, "relationDetail_" + i);
            }
            show.heroTrainView = part<View_HeroTrain>(show.heroTrainPart, "heroTrainView");
            parent(show.heroTrainView.changeValuePart, show.heroTrainView.apChangeLabel, show.heroTrainView.dpChangeLabel,
                show.heroTrainView.hpChangeLabel, show.heroTrainView.mpChangeLabel);
            show.heroReincarnateView = part<View_HeroReincarnate>(show.heroReincarnatePart, "heroReincarnateView");
            show.heroReincarnateView.reincarnateMats = new View_ReincarnateMat[4];
            for (int i = 0; i < 4; i++)
            {
                show.heroReincarnateView.reincarnateMats[i] = part<View_ReincarnateMat>(show.heroReincarnateView.gameObject, "reincarnateMat_" + i);
            }
            show.heroReincarnateView.specialSkillLocks = parts(show.heroReincarnateView.gameObject, "specialSkillLock", 3);
            show.equipmentSlots = new EquipmentSlot[3];
            show.skillSlots = new SkillSlot[3];
            for (int i = 0; i < 3; i++)
            {
                show.equipmentSlots[i] = part<EquipmentSlot>(show.equipmentTable, "equipmentSlot_" + i);
                show.skillSlots[i] = part<SkillSlot>(show.skillTable, "skillSlot_" + i);
                buttonOn(show.equipmentSlots[i].gameObject, show.equipmentSlots[i].gameObject, "clickSlot");
                buttonOn(show.skillSlots[i].gameObject, show.skillSlots[i].gameObject, "clickSlot");
            }
            show.equipGuides = parts(show.gameObject, "equipGuide", 5);
            show.swipeTip.gameObject.AddComponent<UILabel>();
            // when they lead to the tab view, the train and reincarnate buttons send their tab's index
            show.trainButton.message = "2";
            show.reincarnateButton.message = "3";
            parent(show.heroPowerPart, show.labelPower);
        }

        // Another player's hero (View_HeroCheck, opened from the seats of CheckScene): as the hero show, without growth.
        static void heroCheckView()
        {
            View_HeroCheck check = prefab<View_HeroCheck>("View_UI/View_Heroes/View_HeroShow/View_HeroCheck");
            if (check == null || check.tabView != null)
            {
                return;
            }
            check.tabView = tabView(check.gameObject, 2);
            check.starSign = armyStars(check.gameObject);
            check.positionSign = part<PositionSignView>(check.gameObject, "positionSign");
            check.positionSign.positionSigns = parts(check.positionSign.gameObject, "positionSign", 8);
            check.relationNameLabels = new UILabel[3];
            check.relationDetailLabels = new UILabel[3];
            check.equipmentSlots = new EquipmentSlot[3];
            check.skillSlots = new SkillSlot[3];
            for (int i = 0; i < 3; i++)
            {
                check.relationNameLabels[i] = part<UILabel>(check.relationPart, "relationName_" + i);
                check.relationDetailLabels[i] = part<UILabel>(check.relationPart, "relationDetail_" + i);
                check.equipmentSlots[i] = part<EquipmentSlot>(check.gameObject, "equipmentSlot_" + i);
                check.skillSlots[i] = part<SkillSlot>(check.gameObject, "skillSlot_" + i);
                buttonOn(check.equipmentSlots[i].gameObject, check.equipmentSlots[i].gameObject, "clickSlot");
                buttonOn(check.skillSlots[i].gameObject, check.skillSlots[i].gameObject, "clickSlot");
            }
            check.swipeTip.gameObject.AddComponent<UILabel>();
        }

        // The hero stars: the hero and soul tables (tab 0, 1), the numbers that roll, the experience bar; a cell is
        // given up by tapping it (View_HeroStarCell(Clone)).
        static void heroStarView()
        {
            View_HeroStar star = prefab<View_HeroStar>("View_UI/View_HeroStar/View_HeroStar");
            if (star == null || star.heroTable != null)
            {
                return;
            }
            star.tabs = tabRow(star.gameObject, 2);
            star.heroTable = part<OWTableView>(star.gameObject, "heroTable");
            star.heroSoulTable = part<OWTableView>(star.gameObject, "heroSoulTable");
            foreach (UILabel label in new[] { star.labelAP, star.labelDP, star.labelHP, star.labelMP })
            {
                label.text = "0";
                label.gameObject.AddComponent<NumberRoller>();
            }
            star.sliderEXP.gameObject.AddComponent<SliderController>();
            parent(star.toLevelPart, star.labelNewLevel);
            View_HeroStarCell cell = prefab<View_HeroStarCell>("View_UI/View_HeroStar/View_HeroStarCell");
            cell.gameObject.AddComponent<UIButtonMessage>().functionName = "click";
        }

        static StarSignView armyStars(GameObject pParent)
        {
            StarSignView view = part<StarSignView>(pParent, "starSign");
            view.stars = parts(view.gameObject, "star", 5);
            return view;
        }

        // a tab view's row of tabs; a view's tab is chosen with `tap tab_<i>`
        static TabView tabView(GameObject pParent, int pCount)
        {
            TabView view = part<TabView>(pParent, "tabView");
            view.tabs = tabRow(view.gameObject, pCount);
            return view;
        }

        // a row of tabs (tab_<i>), each a button sending its index to the receiver's chooseTab
        static UIImageButton[] tabRow(GameObject pReceiver, int pCount)
        {
            UIImageButton[] tabs = new UIImageButton[pCount];
            for (int i = 0; i < pCount; i++)
            {
                tabs[i] = part<UIImageButton>(pReceiver, "tab_" + i);
                UIButtonMessage message = tabs[i].gameObject.AddComponent<UIButtonMessage>();
                message.target = pReceiver;
                message.functionName = "chooseTab";
                message.message = i.ToString();
            }
            return tabs;
        }

        static TintColorFader fader(GameObject pParent, string pName)
        {
            GameObject g = child(pParent, pName);
            g.AddComponent<MeshRenderer>();
            return g.AddComponent<TintColorFader>();
        }
    }
}
