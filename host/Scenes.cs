// The start: builds the objects of each scene the code loads, as the scene files held them. Each scene is built
// under an inactive root, its fields wired, then switched on, so Awake/OnEnable see a wired scene as in the engine.
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        // the channel the start uses: its flow lets the player type an account
        public static GameChannel channel = GameChannel.Inner;

        public static void build(string pName)
        {
            System.Console.WriteLine("[loading " + pName + "]");
            switch (pName)
            {
                case "ChooseServer": chooseServer(); break;
                case "TransitionScene": transition(); break;
                case "ReloginScene": relogin(); break;
                case "Prolog": prolog(); break;
                case "guide_info": guideInfo(); break;
                case "land_0": land(); break;
                case "scene_01": case "scene_02": case "scene_03": case "scene_04": battleScene(pName); break;
                case "BossScene": bossScene(); break;
                case "CheckScene": checkScene(); break;
                case "FightThroughScene": fightThroughScene(); break;
                case "qiujiang": recruitScene(); break;
                case "ActivityScene": activity(); break;
                default: Debug.LogError("host: no scene " + pName); break;
            }
        }

        static void chooseServer()
        {
            GameObject data = new GameObject("GameData");
            data.SetActive(false);
            GameData gameData = data.AddComponent<GameData>();
            gameData.currentSceneMgr = data.AddComponent<SceneManager>();
            gameData.currentSoundMgr = data.AddComponent<SoundManager>();
            gameData.gameChannel = channel;
            gameData.gamePlatform = GamePlatform.Android;
            // on the object that lives through every scene, so Back works everywhere
            data.AddComponent<AndroidSetting>();
            data.SetActive(true);

            GameObject root = begin("ChooseServer");
            LoginScene login = root.AddComponent<LoginScene>();
            ServerUI serverUI = add<ServerUI>(login.chooseServerView, "ServerUI");
            serverUI.httpHandler = serverUI.gameObject.AddComponent<HttpHandler>();
            parent(serverUI.inputPart, serverUI.inputUser, serverUI.inputPassword);
            parent(serverUI.serverPart, serverUI.labelServer, serverUI.labelQueue);
            button(serverUI.inputPart, "buttonLogin", serverUI.gameObject, "sureInput");
            button(serverUI.inputPart, "buttonRegister", serverUI.gameObject, "regid");
            button(serverUI.serverPart, "buttonEnter", serverUI.gameObject, "enterGame");
            parent(login.root, login.chooseServerView);
            login.chooseServerView.SetActive(false);
            root.SetActive(true);
        }

        static void transition()
        {
            GameObject root = begin("TransitionScene");
            TransitionScene scene = root.AddComponent<TransitionScene>();
            scene.slider = scene._slider.gameObject.AddComponent<SliderController>();
            scene.finish.SetActive(false);
            root.SetActive(true);
        }

        static void relogin()
        {
            GameObject root = begin("ReloginScene");
            root.AddComponent<ReloginScene>();
            root.SetActive(true);
        }

        // The opening: the CG (GuideDialog: its lines from Resources/Prolog/cg, its animation's events) and the three
        // prologue battles (PrologBattle: their battle details from Resources/Prolog/prolog1..3, each a GameLogic tree
        // with PrologGameLogic set to fight, its skip button jumping to the third).
        static void prolog()
        {
            GameObject root = begin("Prolog");
            GuideScene guide = root.AddComponent<GuideScene>();
            GameObject cg = child(root, "CG");
            GuideDialog dialog = cg.AddComponent<GuideDialog>();
            JSONObject lines = new JSONObject();
            lines.ParseJson(((TextAsset)Resources.Load("Prolog/cg")).text);
            List<string> texts = new List<string>();
            List<int> roles = new List<int>();
            foreach (JSONObject line in lines.GetField("Strs").list)
            {
                texts.Add(line.getStr());
            }
            foreach (JSONObject role in lines.GetField("roleIndes").list)
            {
                roles.Add(role.getInt());
            }
            dialog.Strs = texts.ToArray();
            dialog.roleIndes = roles.ToArray();
            parent(cg, dialog.backgroundObject, dialog.dialogPancel, dialog.arrowPancel);
            parent(dialog.dialogPancel, dialog.lgzDialogPancel, dialog.woDialogPancel);
            parent(dialog.lgzDialogPancel, dialog.lable1);
            parent(dialog.woDialogPancel, dialog.lable2);
            foreach (GameObject g in new[] { dialog.backgroundObject, dialog.dialogPancel, dialog.arrowPancel })
            {
                g.SetActive(false);
            }
            dialog.lgzDialogPancel.SetActive(dialog.roleIndes[0] == 0);
            dialog.woDialogPancel.SetActive(dialog.roleIndes[0] != 0);
            // the CG's animation: the scene opens, then the dialog begins with its first line popped in
            AnimationEvents events = cg.AddComponent<AnimationEvents>();
            events.messages = new[] { "OpenScene", "Begain", "InAnimationEnd" };
            events.times = new[] { 0f, 1f, 1f };
            button(cg, "buttonNextLine", cg, "NextStepWithToch");

            GameObject battle = child(root, "PrologBattle");
            PrologBattle prologBattle = battle.AddComponent<PrologBattle>();
            prologBattle.prologNames = new TextAsset[3];
            prologBattle.prologElements = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                prologBattle.prologNames[i] = (TextAsset)Resources.Load("Prolog/prolog" + (i + 1));
                GameObject element = battleTree("prolog" + (i + 1), typeof(PrologGameLogic));
                PrologGameLogic logic = inTree<PrologGameLogic>(element.transform);
                logic.battleController = prologBattle;
                logic.gamePlayElements.SetActive(true);
                logic.otherCameras.SetActive(true);
                logic.gamePlayUI.SetActive(true);
                logic.conversationElements.SetActive(false);
                logic.conversationUI.SetActive(false);
                logic.gameUI.skipButton.name = "buttonSkip";
                UIButtonMessage skip = logic.gameUI.skipButton.GetComponent<UIButtonMessage>();
                skip.target = battle;
                skip.functionName = "SkipToEnd";
                element.transform.parent = battle.transform;
                prologBattle.prologElements[i] = element;
            }
            guide.Steps = new GameObject[] { cg, battle };
            cg.SetActive(false);
            battle.SetActive(false);
            root.SetActive(true);
        }

        // Naming and choosing the role: three heroes to tap, the name input with its buttons.
        static void guideInfo()
        {
            GameObject root = begin("guide_info");
            ChooseAvatar avatar = root.AddComponent<ChooseAvatar>();
            avatar.clickChoose = add<ClickChooseCharacter>(root, "clickChoose");
            avatar.clickChooser = avatar.clickChoose;
            avatar.clickChoose.layerMask = 1 << characterLayer;
            avatar.changeCharacter = add<ClickChangeCharacter>(root, "changeCharacter");
            avatar.heros = new HeroStandBy[3];
            avatar.rolePanels = new GameObject[3];
            avatar.choosedTrans = new Transform[3];
            avatar.waitingTrans = new Transform[3];
            for (int i = 0; i < 3; i++)
            {
                avatar.heros[i] = add<HeroStandBy>(avatar.characters, "hero_" + i);
                avatar.heros[i].gameObject.AddComponent<BoxCollider>();
                avatar.heros[i].gameObject.layer = characterLayer;
                avatar.rolePanels[i] = child(root, "rolePanel_" + i);
                avatar.rolePanels[i].SetActive(false);
                avatar.choosedTrans[i] = child(root, "choosed_" + i).transform;
                avatar.waitingTrans[i] = child(root, "waiting_" + i).transform;
            }
            GameObject nameInput = child(avatar.inputPart, "inputName");
            nameInput.AddComponent<UIInput>();
            nameInput.AddComponent<UILabel>();
            button(avatar.inputPart, "buttonRandomName", root, "randomNameMessage");
            button(avatar.inputPart, "buttonSureName", root, "sureInput");
            button(avatar.chooseButtons, "buttonSureRole", root, "sureChooseRole");
            parent(avatar.root, avatar.inputPart, avatar.chooseButtons);
            // the heroes show once the name is taken (or at once past the naming), the confirm once a hero is chosen
            avatar.characters.SetActive(false);
            avatar.note.SetActive(false);
            avatar.chooseButtons.SetActive(false);
            root.SetActive(true);
        }

        const int levelLayer = 10;
        // the characters' layer, which the hero clickers' rays take (the board's and the views' models go to 19 and 20)
        const int characterLayer = 11;

        // The main map: TopManager with its panels; FunctionManager's buttons and signs; the map's chapters as
        // LevelElements; the army seats.
        static void land()
        {
            GameObject root = begin("land_0");
            TopManager top = root.AddComponent<TopManager>();
            FunctionManager func = add<FunctionManager>(top.root, "FunctionManager");
            func.functionButtons = children(func.gameObject, "functionButton", 3);
            func.battleSigns = children(func.gameObject, "battleSign", 5);
            func.notificationSigns = children(func.gameObject, "notificationSign", 12);
            top.funcMgr = func;
            top.playerInfor = add<PlayerInforPanel>(top.root, "PlayerInforPanel");

            func.mapDragCom = add<MapDragComponent>(root, "MapDragComponent");
            func.levelClickerCom = add<LevelClicker>(root, "LevelClicker");
            func.clicks = func.levelClickerCom;
            func.treas = add<TreasureClicker>(root, "TreasureClicker");
            func.clickPlayCom = add<ClickPlayAnimation>(root, "ClickPlayAnimation");
            func.clickPlayCom.layerMask = 1 << characterLayer;
            landSocial(root, func);
            landButtons(top, func);
            armyBoard(func);
            gearViews();

            ChapterChoose chapters = add<ChapterChoose>(top.mapElements, "ChapterChoose");
            chapters.funcMgr = func;
            chapters.mapDragCom = func.mapDragCom;
            chapters.levelClicker = func.levelClickerCom;
            chapters.quickButtons = children(func.map, "quickButton", 5);
            // the quick buttons to the functions on the map, shown by ChapterChoose once their gates are open
            string[] quick = { "openArenaListView", "openTreasureHuntView", "openFightThrough", "openBoss", "openAdvanture" };
            for (int i = 0; i < quick.Length; i++)
            {
                UIButtonMessage message = chapters.quickButtons[i].AddComponent<UIButtonMessage>();
                message.target = func.gameObject;
                message.functionName = quick[i];
                chapters.quickButtons[i].SetActive(false);
            }
            parent(func.map, chapters.levelContainer);
            // the map's 30 chapters (ChapterChoose keeps 30) and its 5 functions; the level clicker's ray takes their layer
            func.levelClickerCom.layerMask = 1 << levelLayer;
            for (int i = 1; i <= 35; i++)
            {
                GameObject level = child(chapters.levelContainer.gameObject, (i <= 30 ? "level" + i.ToString("00") : "function" + (i - 30).ToString("00")));
                level.AddComponent<Animation>();
                level.AddComponent<LevelElement>();
                add<BoxCollider>(level, "collider").gameObject.layer = levelLayer;
            }
            func.chapterChooser = chapters;
            top.chapterChooser = chapters;
            top.mapElements.SetActive(false);

            ArmyShower army = add<ArmyShower>(root, "ArmyShower");
            army.clickPlay = func.clickPlayCom;
            // the shown army stands on the army's part of the land, in FunctionManager's showedCharacters, which the
            // views and the board hide
            parent(top.arrangeElements, func.showedCharacters);
            army.seatsManager = add<SeatsManager>(func.showedCharacters, "SeatsManager");
            army.seatsManager.seatsForOne = seats(army.seatsManager, 1);
            army.seatsManager.seatsForTwo = seats(army.seatsManager, 2);
            army.seatsManager.seatsForFour = seats(army.seatsManager, 4);
            army.seatsManager.seatsForSix = seats(army.seatsManager, 6);
            army.seatsManager.seatsForEight = seats(army.seatsManager, 8);
            top.armyShower = army;
            characterModels();
            shopPrefabs();
            battlePrefabs();

            Scene scene = add<Scene>(root, "Scene");
            scene.LightMapTexttures = new Texture2D[0];
            scene.topman = top;
            root.SetActive(true);
        }

        // The map's buttons (UIButtonMessages calling FunctionManager and TopManager by name): the three function buttons
        // FunctionManager shows by level (recruit, hero stars at 15, the cumulative login reward), the charge, VIP and
        // shoot-reward buttons it holds, the army's system buttons (shown with the army), the rest of the bar, and
        // TopManager's rolls: buttonArmy on the map, buttonFight with the army.
        static void landButtons(TopManager pTop, FunctionManager pFunc)
        {
            GameObject[] holders = { pFunc.functionButtons[0], pFunc.functionButtons[1], pFunc.functionButtons[2],
                pFunc.chargeButton, pFunc.vipButton, pFunc.Button_ShootReward, pTop.buttonArmy, pTop.buttonFight };
            string[] held = { "openHeroRecruitView", "openHeroStarView", "openLoginReward", "openCharge", "openVIP", "openShootReward",
                "rollArrange", "rollMap" };
            for (int i = 0; i < held.Length; i++)
            {
                buttonOn(holders[i], i < 6 ? pFunc.gameObject : pTop.gameObject, held[i]);
            }
            string[,] bar = {
                { "buttonBoard", "openBoard" }, { "buttonHeroes", "openView_HeroList" }, { "buttonEquipment", "openView_EquipmentList" },
                { "buttonSkills", "openView_SkillList" }, { "buttonItems", "openView_ItemList" }, { "buttonShop", "openShopList" },
                { "buttonMail", "openMailView" }, { "buttonChat", "openView_ChatList" }, { "buttonDailyTasks", "openView_DailyTaskList" },
                { "buttonGlory", "openDetail" }, { "buttonAnnounce", "openAnnounceList" }, { "buttonSettings", "openSettingView" },
                { "buttonVisitEmperor", "openVisitEmperor" }, { "buttonDeclareWar", "openDeclareWar" }, { "buttonCook", "openCook" },
                { "buttonBuyEnergy", "openBuyEnergy" }, { "buttonBuyOrder", "openBuyOrder" }, { "buttonAddMoney", "AddMoney" } };
            for (int i = 0; i < bar.GetLength(0); i++)
            {
                button(i < 5 ? pTop.buttonSystems : pFunc.wholeUI, bar[i, 0], pFunc.gameObject, bar[i, 1]);
            }
        }

        // The character prefabs hold HeroStandBy and an Animation, as the code expects of them, and a collider on the
        // characters' layer, which a tap on a shown hero hits (show lists them as things).
        static void characterModels()
        {
            foreach (HeroData hero in GameData.singleTon().heroPrototype.heros)
            {
                GameObject model = (GameObject)Resources.Load("Characters/" + NounMapper.getModelNameByID(hero.modelID, false));
                if (model.GetComponent<HeroStandBy>() == null)
                {
                    model.AddComponent<Animation>();
                    model.AddComponent<HeroStandBy>();
                }
                if (model.GetComponent<BoxCollider>() == null)
                {
                    // a tapped hero plays its action clip
                    model.GetComponent<HeroStandBy>().idleName = "idle";
                    model.GetComponent<HeroStandBy>().actionName = "show";
                    model.AddComponent<BoxCollider>();
                    model.layer = characterLayer;
                }
            }
        }

        // ---- helpers ----

        // a component in a built tree that is not active yet (GetComponentInChildren looks at active objects only)
        static T inTree<T>(Transform pRoot) where T : Component
        {
            T found = pRoot.GetComponent<T>();
            for (int i = 0; found == null && i < pRoot.childCount; i++)
            {
                found = inTree<T>(pRoot.GetChild(i));
            }
            return found;
        }

        static GameObject begin(string pName)
        {
            GameObject root = new GameObject(pName);
            root.SetActive(false);
            return root;
        }

        static GameObject child(GameObject pParent, string pName)
        {
            GameObject g = new GameObject(pName);
            g.transform.parent = pParent.transform;
            return g;
        }

        static T add<T>(GameObject pParent, string pName) where T : Component
        {
            return child(pParent, pName).AddComponent<T>();
        }

        // the cached placeholder prefab of a path (Resources.Load gives the same one each time), its component
        static T prefab<T>(string pPath) where T : Component
        {
            return ((GameObject)Resources.Load(pPath)).GetComponent<T>();
        }

        // A part of a prefab: like the prefab, an object outside the scene (a placeholder of a path of its own).
        static int partCount;

        static GameObject part(GameObject pParent, string pName)
        {
            GameObject g = (GameObject)Resources.Load("host/part" + (partCount++) + "/" + pName);
            g.transform.parent = pParent.transform;
            return g;
        }

        static T part<T>(GameObject pParent, string pName) where T : Component
        {
            GameObject g = part(pParent, pName);
            return g.GetComponent<T>() ?? g.AddComponent<T>();
        }

        static GameObject[] parts(GameObject pParent, string pName, int pCount)
        {
            GameObject[] list = new GameObject[pCount];
            for (int i = 0; i < pCount; i++)
            {
                list[i] = part(pParent, pName + "_" + i);
            }
            return list;
        }

        static GameObject[] children(GameObject pParent, string pName, int pCount)
        {
            GameObject[] list = new GameObject[pCount];
            for (int i = 0; i < pCount; i++)
            {
                list[i] = child(pParent, pName + "_" + i);
            }
            return list;
        }

        static Transform[] seats(SeatsManager pManager, int pCount)
        {
            Transform[] list = new Transform[pCount];
            for (int i = 0; i < pCount; i++)
            {
                list[i] = child(pManager.gameObject, "seat" + pCount + "_" + i).transform;
            }
            return list;
        }

        static void button(GameObject pParent, string pName, GameObject pTarget, string pFunction)
        {
            UIButtonMessage message = add<UIButtonMessage>(pParent, pName);
            message.target = pTarget;
            message.functionName = pFunction;
        }

        static void parent(GameObject pParent, params object[] pChildren)
        {
            foreach (object c in pChildren)
            {
                (c is GameObject g ? g.transform : ((Component)c).transform).parent = pParent.transform;
            }
        }
    }

    // An animation's events: each message sent to the object at its time after the animation starts.
    public class AnimationEvents : MonoBehaviour
    {
        public string[] messages;
        public float[] times;
        float start;
        int next;

        void Start()
        {
            start = Time.time;
        }

        void Update()
        {
            while (next < messages.Length && Time.time - start >= times[next])
            {
                SendMessage(messages[next++]);
            }
        }
    }
}
