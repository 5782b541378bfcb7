// The start, battle part: the battle scenes (the stage scenes scene_01..03 and the arena's scene_04, each a
// GameLogic scene; BossScene; CheckScene; FightThroughScene with its road and battle prefabs) and the prefabs the battles and their land_0 views load, prepared as the
// scene files and prefabs held them.
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        // ---- land_0 views of the battles ----

        // The stage list (View_StageList_Jing, which the chapters from the 8th open, holds the same class): its
        // difficulty tabs, its stage table, the drop icons; the cells' choose button.
        static void battlePrefabs()
        {
            foreach (string name in new[] { "View_StageList", "View_StageList_Jing" })
            {
                GameObject listPrefab = (GameObject)Resources.Load("View_UI/View_Battles/View_Stage/View_StageList/" + name);
                View_StageList list = listPrefab.GetComponent<View_StageList>() != null ? listPrefab.GetComponent<View_StageList>() : listPrefab.AddComponent<View_StageList>();
                if (list.tabView == null)
                {
                    // the elite tab takes taps once the last stage is passed (the list enables the tabs' colliders)
                    list.tabView = tabView(list.gameObject, 2);
                    foreach (UIImageButton tab in list.tabView.tabs)
                    {
                        tab.gameObject.AddComponent<BoxCollider>();
                    }
                    list.stageTable = add<OWTableView>(list.gameObject, "stageTable");
                    list.spriteItemIcons = new UISprite[3];
                    for (int i = 0; i < 3; i++)
                    {
                        list.spriteItemIcons[i] = add<UISprite>(child(list.rewardPart, "item_" + i), "icon");
                    }
                    list.starBar.gameObject.AddComponent<SliderController>();
                    list.labelStarCount.gameObject.AddComponent<NumberRoller>();
                }
            }
            View_ArenaList arena = prefab<View_ArenaList>("View_UI/View_Battles/View_Arena/View_ArenaList");
            if (arena.arenaTable == null)
            {
                arena.arenaTable = add<OWTableView>(arena.gameObject, "arenaTable");
                // a cell's buttons: check (a top player) and fight (a challenger)
                View_ArenaCell arenaCell = prefab<View_ArenaCell>("View_UI/View_Battles/View_Arena/View_ArenaCell");
                buttonOn(arenaCell.checkButton, arenaCell.gameObject, "check");
                buttonOn(arenaCell.fightButton, arenaCell.gameObject, "choose");
            }
            View_Sweep sweep = prefab<View_Sweep>("View_UI/View_Battles/View_Stage/View_Sweep/View_Sweep");
            if (sweep.sliderSweep == null)
            {
                sweep.sliderSweep = slider(sweep.gameObject, "sliderSweep");
                foreach (UILabel label in new[] { sweep.labelPrestige, sweep.labelMoney, sweep.labelExp })
                {
                    label.gameObject.AddComponent<NumberRoller>();
                }
                buttonOn(sweep.startButton, sweep.gameObject, "excuteSweep");
                buttonOn(sweep.stopButton, sweep.gameObject, "stopSweep");
                sweep.stopButton.SetActive(false);
            }
            View_StageCell cell = prefab<View_StageCell>("View_UI/View_Battles/View_Stage/View_StageList/View_StageCell");
            if (cell.stars == null)
            {
                cell.stars = children(cell.gameObject, "star", 3);
            }
            // a chapter's star tasks: each tip on the star bar opens its reward list, whose take button takes the reward
            View_StageRewardTip tip = prefab<View_StageRewardTip>("View_UI/View_Battles/View_Stage/View_StageReward/View_StageRewardTip");
            if (tip.spriteItemIcons == null)
            {
                tip.spriteItemIcons = new UISprite[] { part<UISprite>(tip.gameObject, "icon_0"), part<UISprite>(tip.gameObject, "icon_1") };
                buttonOn(tip.gameObject, tip.gameObject, "check");
                View_StageRewardDetailList detail = prefab<View_StageRewardDetailList>("View_UI/View_Battles/View_Stage/View_StageReward/View_StageRewardDetailList");
                detail.stateSigns = parts(detail.gameObject, "stateSign", 3);
                detail.nullCells = parts(detail.gameObject, "nullCell", 3);
                detail.itemTable = part<OWTableView>(detail.gameObject, "itemTable");
                buttonOn(part(detail.gameObject, "takeButton"), detail.gameObject, "take");
            }
            // the level-up tip after a battle: its level and seat lines hold the "#" it fills in
            UpgradeTipView upgrade = prefab<UpgradeTipView>("UI/PopViews/TipViews/UpgradeTipView");
            upgrade.level.text = "LV.#";
            upgrade.hero.text = "+#";
        }

        // ---- the battle scenes ----

        // A GameLogic scene: the talk part (ConversationCom) shown first, then the fight part (GameLogic with its
        // character and skill managers, cameras, the seats of both sides) with its UI (GameUI, WinBoard, FailBoard).
        static void battleScene(string pName)
        {
            battleTree(pName).SetActive(true);
        }

        // the GameLogic scene's objects under an inactive root (pLogic: a GameLogic of its own, e.g. the prologue's)
        static GameObject battleTree(string pName, System.Type pLogic = null)
        {
            battleModels();
            GameObject root = begin(pName);
            GameObject logicObject = child(root, "GameLogic");
            GameLogic logic = (GameLogic)logicObject.AddComponent(pLogic ?? typeof(GameLogic));
            parent(root, logic.otherCameras, logic.gamePlayElements, logic.gamePlayUI, logic.conversationElements, logic.conversationUI,
                logic.stateShowers, logic.effectContainer, logic.jumpTextContainer);
            logicObject.transform.parent = logic.gamePlayElements.transform;
            CharacterManager characters = logicObject.AddComponent<CharacterManager>();
            SkillManager skills = logicObject.AddComponent<SkillManager>();
            parent(logic.gamePlayElements, characters.characterContainer);

            // cameras: the main one (with the camera manager and its animations), the skill camera found by name
            GameObject mainCamera = logic.mainCameraTrans.gameObject;
            mainCamera.transform.parent = logic.gamePlayElements.transform;
            mainCamera.AddComponent<Animation>();
            logic.mainCam = mainCamera.AddComponent<Camera>();
            logic.camMgr = mainCamera.AddComponent<CameraManager>();
            logic.camMgr.myCamera = logic.mainCam;
            logic.mainCamPushAni = mainCamera.AddComponent<Animation>();
            logic.mainCamShakeAni = logic.mainCamPushAni;
            characters.camTrans = mainCamera.transform;
            GameObject special = child(logic.otherCameras, "SpecialCam");
            logic.specialCam = special.AddComponent<Camera>();
            logic.specialCam.enabled = false;
            logic.enterCamera = movingCamera(logic.otherCameras, "enterCamera");
            logic.heroCamera = movingCamera(logic.otherCameras, "heroCamera");
            logic.enemyCamera = movingCamera(logic.otherCameras, "enemyCamera");
            logic.finalCamera = movingCamera(logic.otherCameras, "finalCamera");
            logic.fixCam.enabled = false;
            skills.skillNameCam.enabled = false;
            logic.mfader = logic.mask.gameObject.AddComponent<MaskFader>();
            logic.camerist = add<Camerist>(logic.gamePlayElements, "camerist");
            GameObject pad = child(logic.gamePlayElements, "numberPadFader");
            pad.AddComponent<MeshRenderer>();
            logic.numberPadFader = pad.AddComponent<TintColorFader>();
            logic.startBoard.SetActive(false);
            logic.heroTrans = seats(logic.gamePlayElements, "heroSeat", -3);
            logic.enemyTrans = seats(logic.gamePlayElements, "enemySeat", 3);
            logic.heroDuelTrans = seats(logic.gamePlayElements, "heroDuelSeat", -6);
            logic.enemyDuelTrans = seats(logic.gamePlayElements, "enemyDuelSeat", 6);

            logic.gameUI = add<GameUI>(logic.gamePlayUI, "GameUI");
            gameUI(logic.gameUI, logicObject);

            ConversationCom talk = add<ConversationCom>(logic.conversationUI, "ConversationCom");
            talk.otherCameras = logic.otherCameras;
            talk.gamePlayElements = logic.gamePlayElements;
            talk.gamePlayUI = logic.gamePlayUI;
            talk.conversationElements = logic.conversationElements;
            talk.conversationUI = logic.conversationUI;
            talk.skipBtn.target = talk.gameObject;
            // a tap on the speaker's panel shows the next sentence
            foreach (GameObject panel in new[] { talk.heroPanel, talk.enemyPanel })
            {
                buttonOn(panel, talk.gameObject, "nextSentence");
            }
            logic.conversationCom = talk;
            parent(logic.conversationElements, talk.heroPos, talk.enemyPos);

            logic.gamePlayElements.SetActive(false);
            logic.otherCameras.SetActive(false);
            logic.gamePlayUI.SetActive(false);
            return root;
        }

        static MovingCamera movingCamera(GameObject pParent, string pName)
        {
            GameObject g = child(pParent, pName);
            g.AddComponent<Camera>().enabled = false;
            MovingCamera moving = g.AddComponent<MovingCamera>();
            moving.axis = "x";
            moving.movingAmount = 30f;
            return moving;
        }

        // eight seats in a row at x = pX
        static Transform[] seats(GameObject pParent, string pName, float pX)
        {
            Transform[] list = new Transform[8];
            for (int i = 0; i < 8; i++)
            {
                list[i] = child(pParent, pName + "_" + i).transform;
                list[i].position = new Vector3(pX - (i % 2) * 2f, 0f, (i / 2) * 2f - 3f);
            }
            return list;
        }

        // The fight's UI: rounds, both sides' boards, bars, the skip and speed buttons, the result boards.
        static void gameUI(GameUI pUI, GameObject pLogic)
        {
            pUI.roundStars = children(pUI.informationPart, "roundStar", 3);
            pUI.heroInf = playerInf(pUI.informationPart, "heroInf");
            pUI.enemyInf = playerInf(pUI.informationPart, "enemyInf");
            pUI.heroBar = slider(pUI.bars, "heroBar");
            pUI.enemyBar = slider(pUI.bars, "enemyBar");
            pUI.bars.SetActive(false);
            buttonOn(pUI.skipButton, pLogic, "skip");
            parent(pUI.speedButtons, pUI.speed1, pUI.speed2);
            buttonOn(pUI.speed1, pLogic, "changeSpeed");
            buttonOn(pUI.speed2, pLogic, "changeSpeed");

            WinBoard win = add<WinBoard>(pUI.gameObject, "WinBoard");
            win.stars = children(win.normalRewardPart, "star", 3);
            win.foodStars = children(win.foodRewardPart, "foodStar", 3);
            win.personalInfs = new PersonalResultInf[8];
            for (int i = 0; i < 8; i++)
            {
                win.personalInfs[i] = add<PersonalResultInf>(win.gameObject, "personalInf_" + i);
                win.personalInfs[i].expBar.gameObject.AddComponent<SliderController>();
                win.personalInfs[i].gameObject.SetActive(false);
            }
            win.prestigeLabel.gameObject.AddComponent<NumberRoller>();
            win.fortuneLabel.gameObject.AddComponent<NumberRoller>();
            win.prestigeBar.gameObject.AddComponent<SliderController>();
            parent(win.buttons, win.upgradeButton, win.keepGoingButton, win.keepFightingButton, win.exitButton, win.goOnButton, win.replayButton);
            buttonOn(win.keepGoingButton, pLogic, "keepGoing");
            buttonOn(win.keepFightingButton, pLogic, "keepFighting");
            buttonOn(win.exitButton, pLogic, "backToScene");
            buttonOn(win.goOnButton, pLogic, "backToScene");
            buttonOn(win.replayButton, pLogic, "replay");
            foreach (GameObject g in new[] { win.word, win.firstAllStarSign, win.rewardPart, win.foodRewardPart, win.normalRewardPart, win.buttons })
            {
                g.SetActive(false);
            }
            pUI.winBoard = win;
            win.gameObject.SetActive(false);

            FailBoard fail = add<FailBoard>(pUI.gameObject, "FailBoard");
            fail.prestigeLabel.gameObject.AddComponent<NumberRoller>();
            fail.goldLabel.gameObject.AddComponent<NumberRoller>();
            fail.prestigeBar.gameObject.AddComponent<SliderController>();
            parent(fail.buttons, fail.Level2_4Buttons, fail.Level5_6Buttons, fail.Level7_12Buttons, fail.LevelAfter12Buttons);
            foreach (GameObject g in new[] { fail.Level2_4Buttons, fail.Level5_6Buttons, fail.Level7_12Buttons, fail.LevelAfter12Buttons })
            {
                button(g, "failExit", pLogic, "backToScene");
                button(g, "failReplay", pLogic, "replay");
            }
            foreach (GameObject g in new[] { fail.word, fail.foodRewardPart, fail.normalRewardPart, fail.buttons })
            {
                g.SetActive(false);
            }
            pUI.faiBoard = fail;
            fail.gameObject.SetActive(false);
        }

        static PlayerInf playerInf(GameObject pParent, string pName)
        {
            PlayerInf inf = add<PlayerInf>(pParent, pName);
            inf.heroIcons = new UISprite[8];
            inf.iconTweenPoses = new TweenPosition[8];
            for (int i = 0; i < 8; i++)
            {
                inf.heroIcons[i] = add<UISprite>(inf.gameObject, "heroIcon_" + i);
                inf.iconTweenPoses[i] = inf.heroIcons[i].gameObject.AddComponent<TweenPosition>();
            }
            inf.deadSigns = children(inf.gameObject, "deadSign", 8);
            inf.hpBar = slider(inf.gameObject, "hpBar");
            return inf;
        }

        static SliderController slider(GameObject pParent, string pName)
        {
            GameObject g = child(pParent, pName);
            g.AddComponent<UISlider>();
            return g.AddComponent<SliderController>();
        }

        // a button on an existing object: its UIButtonMessage sends pFunction to pTarget
        static UIButtonMessage buttonOn(GameObject pButton, GameObject pTarget, string pFunction)
        {
            UIButtonMessage message = pButton.AddComponent<UIButtonMessage>();
            message.target = pTarget;
            message.functionName = pFunction;
            return message;
        }

        // The battle figures (HeroBehavior with its animations, a DropBlood for the damage numbers), the state
        // shower over each, the damage text, and the skill effects, which carry the EffectManager that times the hit.
        static void battleModels()
        {
            // an id the mapper does not know gives one of its stand-by figures at random, so id 0 is asked often
            for (int id = 0; id <= 212; id++)
            {
                for (int i = 0; i < (id == 0 ? 80 : 1); i++)
                {
                    GameObject model = (GameObject)Resources.Load("Characters/" + NounMapper.getModelNameByID(id, true));
                    if (model.GetComponent<HeroBehavior>() == null)
                    {
                        model.AddComponent<Animation>();
                        HeroBehavior hero = model.AddComponent<HeroBehavior>();
                        hero.dbCom = add<DropBlood>(model, "dropBlood");
                        hero.runAnimation = "run";
                        hero.attackAnimation = "attack";
                        hero.stayAniamtion = "stay";
                        hero.beatenAnimation = "beaten";
                        hero.victoryAnimation = "victory";
                        hero.skillAnimation = "skill";
                        hero.dieAnimation = "die";
                        hero.dodgeAnimation = "dodge";
                        hero.skillTime = 2f;
                    }
                    GameObject stand = (GameObject)Resources.Load("Characters/" + NounMapper.getModelNameByID(id, false));
                    if (stand.GetComponent<HeroStandBy>() == null)
                    {
                        stand.AddComponent<Animation>();
                        stand.AddComponent<HeroStandBy>();
                    }
                }
            }
            CharacterStateShower shower = prefab<CharacterStateShower>("UI/Others/CharacterStateShower");
            if (shower.healthBar == null)
            {
                shower.healthBar = slider(shower.gameObject, "healthBar");
            }
            JumpText jump = prefab<JumpText>("UI/Others/JumpText");
            if (jump.GetComponent<TweenPosition>() == null)
            {
                jump.gameObject.AddComponent<TweenPosition>();
            }
            for (int id = 1000; id <= 100504; id = id == 1000 ? 100001 : id + 1)
            {
                if (id == 1000 || NounMapper.getSkillNameByID(id) == "Skill_" + id)
                {
                    GameObject effect = (GameObject)Resources.Load("Skills/Skill_" + id);
                    if (effect.GetComponent<EffectManager>() == null)
                    {
                        effect.AddComponent<EffectManager>();
                    }
                }
            }
        }
    
        // The world boss: the start, ready and fight parts with their timers and buttons, the damage ranking view,
        // and BossGameLogic with its seats, characters and the boss figure (MonsterBehavior).
        static void bossScene()
        {
            battleModels();
            GameObject root = begin("BossScene");
            BossScene scene = root.AddComponent<BossScene>();
            parent(scene.root, scene.startPart, scene.readyPart, scene.fightPart, scene.rankButton, scene.rtRankButton);
            scene.openTimer = add<TimerCounter>(scene.startPart, "openTimer");
            scene.lastTimeTimer = add<TimerCounter>(scene.fightPart, "lastTimeTimer");
            scene.recoverTimer = add<TimerCounter>(scene.fightPart, "recoverTimer");
            parent(scene.fightPart, scene.battleButton, scene.recoverPart, scene.inspireButton.gameObject, scene.sliderBossHPBar.gameObject);
            scene.sliderBossHPBar.gameObject.AddComponent<SliderController>();
            scene.labelInspireCost.transform.parent = child(scene.inspireButton.gameObject, "inspireCost").transform;
            buttonOn(scene.battleButton, root, "enterBossGame");
            buttonOn(scene.inspireButton.gameObject, root, "inspire");
            buttonOn(scene.rankButton, root, "openPlayerRank");
            buttonOn(scene.rtRankButton, root, "openPlayerRTRank");
            button(scene.readyPart, "buttonFightDetail", root, "checkFightDetail");
            button(scene.root, "buttonShop", root, "openBossTokenShop");
            button(scene.root, "buttonBack", root, "backToMainScene");
            scene.rtRankView = add<View_BossRTPlayerRank>(scene.root, "rtRankView");
            scene.rtRankView.rankTable = add<OWTableView>(scene.rtRankView.gameObject, "rankTable");
            scene.rtRankView.gameObject.SetActive(false);

            bossPrefabs();

            BossGameLogic logic = add<BossGameLogic>(root, "BossGameLogic");
            scene.bossGameLogic = logic;
            logic.characterMgr = add<CharacterManager>(logic.gameObject, "characterMgr");
            logic.characterMgr.camTrans = logic.camTrans;
            logic.camTrans.gameObject.AddComponent<Camera>();
            logic.heroTrans = seats(logic.gameObject, "heroSeat", -3);
            logic.heroDBCom = add<DropBlood>(logic.gameObject, "heroDBCom");
            foreach (string name in new[] { "QingLong", "BaiHu", "ZhuQue", "XuanWu" })
            {
                GameObject monster = (GameObject)Resources.Load("Monsters/" + name + "_Battle");
                if (monster.GetComponent<MonsterBehavior>() == null)
                {
                    MonsterBehavior behavior = monster.AddComponent<MonsterBehavior>();
                    behavior.aniCom = monster.AddComponent<Animation>();
                    behavior.dbCom = add<DropBlood>(monster, "dbCom");
                    behavior.attackAnimation = "attack";
                    behavior.stayAniamtion = "stay";
                    behavior.beatenAnimation = "beaten";
                    behavior.dieAnimation = "die";
                }
            }
            root.SetActive(true);
        }
    
        // The boss views' page tables: the rankings of the recent windows, the token shop and its cells' buttons.
        static void bossPrefabs()
        {
            View_BossPlayerRank rank = prefab<View_BossPlayerRank>("View_UI/View_Battles/View_Boss/View_BossPlayerRank/View_BossPlayerRank");
            if (rank.rankTable == null)
            {
                rank.rankTable = add<PageTableView>(rank.gameObject, "rankTable");
            }
            View_BossTokenShopList shop = prefab<View_BossTokenShopList>("View_UI/View_Battles/View_Boss/View_BossTokenShopList/View_BossTokenShopList");
            if (shop.shopTable == null)
            {
                shop.shopTable = add<PageTableView>(shop.gameObject, "shopTable");
            }
            View_BossTokenShopCell cell = prefab<View_BossTokenShopCell>("View_UI/View_Battles/View_Boss/View_BossTokenShopList/View_BossTokenShopCell");
            if (cell.chooseButton.GetComponent<UIButtonMessage>() == null)
            {
                buttonOn(cell.chooseButton, cell.gameObject, "choose");
                cell.checkBM.target = cell.gameObject;
                cell.checkBM.functionName = "check";
            }
        }

        // Another player's look (3020's answer): name, level, VIP, the first hero's icon, and the way back.
        static void checkScene()
        {
            GameObject root = begin("CheckScene");
            CheckTopPlayer check = root.AddComponent<CheckTopPlayer>();
            parent(check.root, check.playerIcon, check.playerName, check.playerLevel, check.playerVIP);
            button(check.root, "buttonReturn", root, "returnToArena");
            checkArmy(root);
            root.SetActive(true);
        }

        // ---- the fight through ----

        // FightThroughScene: its FightThroughManager shows the road (Scene_Prefabs/Scene_FightThrough) or a wave's
        // battle (Scene_Prefabs/Scene_Stage05, a GameLogic tree), both prefabs built here.
        static void fightThroughScene()
        {
            prefabBody("Scene_Prefabs/Scene_Stage05", () => battleTree("Scene_Stage05"));
            prefabBody("Scene_Prefabs/Scene_FightThrough", fightThroughRoad);
            fightThroughRankList();
            GameObject box = (GameObject)Resources.Load("Others/box");
            if (box.GetComponentInChildren<Animation>() == null)
            {
                add<Animation>(box, "boxLid");
            }
            GameObject root = begin("FightThroughScene");
            root.AddComponent<FightThroughManager>();
            root.SetActive(true);
        }

        // A prefab holding a tree built like a scene's: the tree hangs inactive under the cached prefab (so nothing
        // of it runs there) and wakes in each copy.
        static void prefabBody(string pPath, System.Func<GameObject> pBuild)
        {
            GameObject prefab = (GameObject)Resources.Load(pPath);
            if (prefab.GetComponent<PrefabBody>() == null)
            {
                prefab.AddComponent<PrefabBody>();
                pBuild().transform.parent = prefab.transform;
            }
        }

        // The road: the leader running along the map, the camera's moves (their ends call stopCamAni as the
        // animation's events did), the two enemy bands, the reward box, the choice parts and the fog.
        static GameObject fightThroughRoad()
        {
            battleModels();
            GameObject root = begin("Scene_FightThrough");
            FightThroughScene scene = root.AddComponent<FightThroughScene>();
            scene.speed = 20f;
            CameraAnimationEnd end = scene.camAni.gameObject.AddComponent<CameraAnimationEnd>();
            end.receiver = scene;
            end.state = "animation_camera_moveing";
            parent(scene.root, scene.startPart, scene.statePart, scene.initIncrementPart, scene.additionIncrementPart, scene.chooseChallengePart,
                scene.rewardPart, scene.exitPart, scene.mask);
            parent(scene.enemies, scene.normalTrans, scene.eliteTrans);
            scene.normalBox = add<ChallengeBox>(scene.chooseChallengePart, "normalBox");
            scene.eliteBox = add<ChallengeBox>(scene.chooseChallengePart, "eliteBox");
            // the bands are chosen by their boxes: 0 the normal one, 1 the elite one
            buttonOn(scene.normalBox.gameObject, root, "chooseChallenge").message = "0";
            buttonOn(scene.eliteBox.gameObject, root, "chooseChallenge").message = "1";
            // the initial increment taken (1) or declined (0)
            buttonOn(child(scene.initIncrementPart, "buttonTakeIncrement"), root, "chooseInitIncrement").message = "1";
            buttonOn(child(scene.initIncrementPart, "buttonNoIncrement"), root, "chooseInitIncrement").message = "0";
            parent(scene.rewardPart, scene.rewardOpenPart, scene.rewardBoardPart);
            scene.rewardCells = new RewardCell[3];
            for (int i = 0; i < 3; i++)
            {
                scene.rewardCells[i] = add<RewardCell>(scene.rewardBoardPart, "rewardCell_" + i);
            }
            scene.additionAttrs = new AdditionAttribute[4];
            for (int i = 0; i < 4; i++)
            {
                scene.additionAttrs[i] = add<AdditionAttribute>(scene.additionIncrementPart, "additionAttr_" + i);
                // each buys its attribute's increment (0 ap, 1 dp, 2 hp, 3 mp)
                scene.additionAttrs[i].attributeButton.target = root;
                scene.additionAttrs[i].attributeButton.functionName = "chooseAdditionIncrement";
                scene.additionAttrs[i].attributeButton.message = i.ToString();
                scene.additionAttrs[i].attributeButton.name = "attributeButton_" + i;
                scene.additionAttrs[i].gameObject.SetActive(false);
            }
            scene.fogFader1 = fog(root, "fog1");
            scene.fogFader2 = fog(root, "fog2");
            button(scene.startPart, "buttonStart", root, "startFightThrough");
            button(scene.statePart, "buttonRank", root, "openRankView");
            button(scene.exitPart, "buttonExit", root, "backToMainScene");
            button(scene.rewardBoardPart, "buttonSure", root, "rewardSure");
            foreach (GameObject g in new[] { scene.startPart, scene.statePart, scene.initIncrementPart, scene.additionIncrementPart, scene.chooseChallengePart,
                scene.rewardPart, scene.exitPart, scene.enemies, scene.rewardBoardPart, scene.mask.gameObject })
            {
                g.SetActive(false);
            }
            return root;
        }

        static ColorFader fog(GameObject pParent, string pName)
        {
            GameObject g = child(pParent, pName);
            g.AddComponent<MeshRenderer>();
            ColorFader fader = g.AddComponent<ColorFader>();
            fader.colorName = "_TintColor";
            fader.endAlpha = 1f;
            return fader;
        }

        // the ranking view: its tabs by army size and its table; a cell is tapped to check its player
        static void fightThroughRankList()
        {
            View_FightThroughRankList list = prefab<View_FightThroughRankList>("View_UI/View_Battles/View_FightThrough/View_FightThroughRankList");
            if (list.tabView == null)
            {
                prefab<View_FightThroughRankCell>("View_UI/View_Battles/View_FightThrough/View_FightThroughRankCell").gameObject.AddComponent<UIButtonMessage>().functionName = "click";
                list.tabView = tabView(list.gameObject, 4);
                list.rankTable = add<OWTableView>(list.gameObject, "rankTable");
                list.rankTable.dragPanel = list.rankTable.tablePanel.gameObject.AddComponent<UIDraggablePanel>();
            }
        }
    }

    // The body of a prefab built by the host: a copy wakes the tree that hangs inactive under it.
    public class PrefabBody : MonoBehaviour
    {
        void Awake()
        {
            foreach (Transform t in transform)
            {
                t.gameObject.SetActive(true);
            }
        }
    }

    // A camera animation's events: each play of the state (the scene sets its start time) ends half a second later
    // with the receiver's stopCamAni.
    public class CameraAnimationEnd : MonoBehaviour
    {
        public FightThroughScene receiver;
        public string state;
        float playedAt = -1f;

        void Awake()
        {
            GetComponent<Animation>()[state].time = -1f;
        }

        void Update()
        {
            AnimationState s = GetComponent<Animation>()[state];
            if (playedAt < 0f && s.time >= 0f)
            {
                playedAt = Time.time;
            }
            else if (playedAt >= 0f && Time.time - playedAt >= 0.5f)
            {
                playedAt = -1f;
                s.time = -1f;
                receiver.SendMessage("stopCamAni");
            }
        }
    }
}
