/*
 * Drives the new-player tutorial as a lazily created singleton: a module index and a step index
 * walk parallel tables, and progress is saved in PlayerPrefs under a username-based key. A server
 * guide update sets the starting module once. NextSetp advances and may display the next cover
 * prefab through ShowGuide, which reroutes that prefab's button so Action can replay its original
 * message. Level-ups separately record an unlocked feature that ShowCurrentFunction announces and
 * GoCurrentFunction jumps to before clearing it.
 */
using System.Collections;
using CALVAVEXCore;
using UnityEngine;

public class GuideMananger
{
    public enum NewFunctionType
    {
        LoadHero1,
        LoadHero2,
        LoadHero3,
        LoadHero4,
        LoadHero5,
        LoadHero6,
        UpgrdeEquip,
        UpgrdeSkill,
        LearnHero,
        MeetEmperor,
        HeroStarSyatem,
        NULL = -1
    }

    private static GuideMananger instance;
    
    public NewFunctionType CurrentNewFunctionType = NewFunctionType.NULL;

    /// <summary>
    /// Indexed by the NewFunctionType value, so its order must follow the enum; for example
    /// MeetEmperor (9) takes the tenth entry.
    /// </summary>
    private readonly string[] newFunctionSpriteNames =
        {
            "pic_3level", "pic_3level", "pic_3level", "pic_3level", "pic_3level", "pic_3level", "pic_4level",
            "pic_8level", "pic_10level", "pic_5level", "pic_15level"
        };

    /// <summary>
    /// Maps a reached level to the feature it unlocks; levels missing here, such as 9, leave no
    /// feature selected in UpgradeLv.
    /// </summary>
    readonly Hashtable LvOpenFuncrions = iTween.Hash(
        3, NewFunctionType.LoadHero1,
        4, NewFunctionType.UpgrdeEquip,
        5, NewFunctionType.MeetEmperor,
        6, NewFunctionType.LoadHero2,
        7, NewFunctionType.UpgrdeSkill,
        8, NewFunctionType.LearnHero,
        11, NewFunctionType.LoadHero3,
        15, NewFunctionType.HeroStarSyatem,
        16, NewFunctionType.LoadHero4,
        21, NewFunctionType.LoadHero5,
        26, NewFunctionType.LoadHero6
        );

    /// <summary>
    /// Private, so the only instance comes from Instance; creating it subscribes to server guide
    /// updates and to level-up events.
    /// </summary>
    private GuideMananger()
    {
        GameData.singleTon().registerEvent(CommandName.GuideUpdate, UpdateGuideDate);
        GameData.singleTon().UpgradeLvEvent += UpgradeLv;
        isIgnoreUpdate = false;
    }

    public GameObject ActionTarget;
    public string ActionMessage;
    public string ActionArg;

    /// <summary>
    /// Parallel tables indexed by moduleIndex: steps lists each module's prefab ids in display
    /// order, endIndexs gives the step at which the module is recorded as finished, and mapIndexs
    /// feeds MapIndex, e.g. module 4 reports map 1.
    /// </summary>
    private readonly string[] modules = { "10100", "10200", "10300", "10400", "10500", "10600", "10700", "10800", "10900", "11000" };
    private readonly int[] mapIndexs = { 0, 0, 0, 0, 1, 0, 0, 0, 0, 0 };
    private readonly int[] endIndexs = { 2, 0, 0, 3, 1, 3, 3, 3, 3, 3 };
    private readonly string[][] steps =
        {
            new[] { "10101", "10102" }, new[] { "10201" }, new[] { "10301" },
            new[] { "10401", "10402", "10403", "10404", "10406" },
            new[] { "10501", "10502", "10505", "10507", "10508" },
            new[] { "10601", "10602", "10603" }, new[] { "10701", "10702", "10703", "10705" },
            new[] { "10801", "10802", "10803", "10804", "10807", "10806", "10808", "10809" },
            new[] { "10901", "10903", "10904", "10905" }, new[] {"11001", "11002", "11003", "11004"}
        };

    /// <summary>
    /// One flag per step; NextSetp uses it to decide whether it shows the following step itself.
    /// </summary>
    private readonly int[][] autoNextSteps =
        {
            new[] { 0, 0, 0 },
            new[] { 0 },
            new[] { 0 },
            new[] { 0, 1, 1, 0, 0 },
            new[] { 1, 0, 0, 1, 0 },
            new[] { 0, 0, 0 },
            new[] { 0, 1, 1, 0 },
            new[] { 0, 1, 1, 0, 1, 0, 1, 0 },
            new[] { 1, 1, 1, 1 },
            new[] {0, 1, 1, 1}
        };
    /// <summary>
    /// Returns -1 once the tutorial is over.
    /// </summary>
    public int MapIndex
    {
        get { return Enabled ? mapIndexs[moduleIndex] : -1; }
    }
   
    private GuideView guiView;
    
    public bool IsCG()
    {
        return moduleIndex == 0;
    }
    public bool IsSetName()
    {
        return moduleIndex == 1;
    }
   
    public bool IsChooseRole()
    {
        return moduleIndex == 2;
    }
    
    /// <summary>
    /// Set after the first successful server update so later updates can't move progress;
    /// ReconnectCall clears it.
    /// </summary>
    bool isIgnoreUpdate;
    int moduleIndex; //模块索引
    int stepIndex; //步骤索引

    public static GuideMananger Instance
    {
		get {
			if(instance == null)
			{
				instance = new GuideMananger();
			}
			return instance;
        }
    }

    /// <summary>
    /// Any moduleIndex past the last module, including the 99999 set when an update reports
    /// failure, turns the whole tutorial off.
    /// </summary>
    public bool Enabled
    {
        get { return moduleIndex < modules.Length; }
    }

    public void Clean()
    {
        instance = null;
    }

    public static void ReconnectCall()
    {
        instance.isIgnoreUpdate = false;
    }

    /// <summary>
    /// Always raises the tip flag, then picks the unlocked feature from LvOpenFuncrions, e.g. level
    /// 5 gives MeetEmperor while level 9 gives NULL.
    /// </summary>
    public void UpgradeLv(int newLevel)
    {

        Instance.isShowUpgradeLvTipView = true;
        if (LvOpenFuncrions.ContainsKey(newLevel))
        {
            CurrentNewFunctionType = (NewFunctionType)LvOpenFuncrions[newLevel];
        }
        else
        {
            CurrentNewFunctionType = NewFunctionType.NULL;
        }
    }

    //功能开启相关
    public bool isShowUpgradeLvTipView = false;

    /// <summary>
    /// codeState 1 resumes at the module equal to the number of completed modules (three completed
    /// gives module 3, "10400"), or at the one saved here when further on, from step 0, but only
    /// once per isIgnoreUpdate reset; any other codeState disables the guide.
    /// </summary>
    public void UpdateGuideDate()
    {
        JSONObject json = new JSONObject();
        json.ParseJson(GameData.singleTon().GuideUpdateJsonStr);
        int codeState = json.getInt("codeState");

        switch (codeState)
        {
            case 1:
                if (!isIgnoreUpdate)
                {
                    // the module index saved on this device, when further on than the server's count
                    moduleIndex = Mathf.Max(json.GetField("completeds", JSONObject.Type.NULL).list.Count, PlayerPrefs.GetInt(GameData.singleTon().username + ":GuideMananger.ModuleIndex", 0));
                    stepIndex = 0;
                    isIgnoreUpdate = true;
                }
                break;
            default:
                moduleIndex = 99999;
                break;
        }
    }

    /// <summary>
    /// Closes the current guide view before advancing.
    /// </summary>
    public void NextSetp()
    {
        if (!Enabled) return;
        //销毁上一条view
        if (guiView != null)
        {
            Debugger.print("Close view");
            guiView.closeView();
        }

        if (stepIndex == endIndexs[moduleIndex])
        {
            //当前模块已经完成
            PlayerPrefs.SetInt(GameData.singleTon().username + ":GuideMananger.ModuleIndex", moduleIndex + 1);
        }

        // The flag is read before the increment, so it belongs to the step being left while
        // ShowGuide displays the new step; e.g. module 7 at step 1 reads 1 and shows "10803".
        bool isShow = autoNextSteps[moduleIndex][stepIndex++] == 1;

        if (stepIndex >= steps[moduleIndex].Length)
        {
            stepIndex = 0;
            // Uses the property so the new module index is written and saved.
            ModuleIndex++;
        }

        if (isShow)
        {
            ShowGuide();
        }
    }

    //执行动作
    public void Action()
    {
        Debugger.print((ActionTarget != null ? ActionTarget.name : "null") + ":" + ActionMessage + ":" + ActionArg);
        if (ActionTarget != null && ActionMessage != null)
        {
            if (ActionArg != null && ActionArg.Length > 0)
            {
                ActionTarget.SendMessage(ActionMessage, ActionArg, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                ActionTarget.SendMessage(ActionMessage);
            }
        }
    }

    /// <summary>
    /// Returns null if no feature is pending or the prefab can't be loaded; the text key comes from
    /// the enum value, e.g. UpgrdeSkill gives "NewFunctionText7", and only MeetEmperor uses
    /// "NewFunctionTitle1".
    /// </summary>
    public NewFunctionTipView ShowCurrentFunction()
    {

        if (Instance.CurrentNewFunctionType != NewFunctionType.NULL)
        {

            string uiProfabeName = "UI/PopViews/FunctionOpenTipViews/NewFunctionTipView";
            Debugger.print(Time.time + ":show:" + uiProfabeName);
            if (!Resources.Load(uiProfabeName)) return null;
            GameObject uiGUIObject = PopViewManager.ShowViewWithPrefab(uiProfabeName);
            NewFunctionTipView newFunctionTipView = uiGUIObject.GetComponent<NewFunctionTipView>();

            if (CurrentNewFunctionType != NewFunctionType.MeetEmperor)
            {
                newFunctionTipView.InitTipView(Localization.instance.Get("NewFunctionText" + (int)CurrentNewFunctionType), newFunctionSpriteNames[(int)CurrentNewFunctionType],Localization.instance.Get("NewFunctionTitle0"));
            }
            else
            {
                newFunctionTipView.InitTipView(Localization.instance.Get("NewFunctionText" + (int)CurrentNewFunctionType), newFunctionSpriteNames[(int)CurrentNewFunctionType], Localization.instance.Get("NewFunctionTitle1"));
            }

            return newFunctionTipView;
        }

        return null;


    }

    public void GoCurrentFunction()
    {
        if (CurrentNewFunctionType != NewFunctionType.NULL)
        {
            Debugger.print((int)CurrentNewFunctionType);
            switch (CurrentNewFunctionType)
            {
                case NewFunctionType.LoadHero1:
                case NewFunctionType.LoadHero2:
                case NewFunctionType.LoadHero3:
                case NewFunctionType.LoadHero4:
                case NewFunctionType.LoadHero5:
                case NewFunctionType.LoadHero6:
                    PopViewManager.quickLinkToArmy();
                    break;
                case NewFunctionType.HeroStarSyatem:
                    PopViewManager.quickLinkToHeroStar();
                    break;
                case NewFunctionType.LearnHero:
                    PopViewManager.quickLinkToHeroTrain();
                    break;
                case NewFunctionType.MeetEmperor:
                    PopViewManager.openVisitEmperor();
                    break;
                case NewFunctionType.UpgrdeEquip:
                    PopViewManager.quickLinkToEquipment();
                    break;
                case NewFunctionType.UpgrdeSkill:
                    PopViewManager.quickLinkToSkill();
                    break;


            }
            // Cleared after jumping, so a second call does nothing.
            Instance.CurrentNewFunctionType = NewFunctionType.NULL;


        }


    }

    /// <summary>
    /// Loads the cover prefab for the current step, e.g. module 3 step 0 gives
    /// "UI/GuideCoverViews/10400/10401", and places it in front; the first three modules stop there
    /// without rerouting a button.
    /// </summary>
    public void ShowGuide()
    {
        if (Enabled)
        {
            string uiProfabeName = "UI/GuideCoverViews/" + modules[moduleIndex] + "/" + steps[moduleIndex][stepIndex];
            Debugger.print(Time.time + ":show:" + uiProfabeName);
            if (!Resources.Load(uiProfabeName)) return;
            GameObject uiGUIObject = PopViewManager.ShowViewWithPrefab(uiProfabeName);
            uiGUIObject.transform.localPosition = new Vector3(0, 0, -3600); //保证提示出来在View的前面

            if (moduleIndex < 3) return;
            if (guiView != null)
            {
                Debugger.print("Close view");
                guiView.closeView();
            }
            // Only one GuideView is kept; the button's original function and message are saved for
            // Action, and the button is pointed at the GuideView's NextStep.
            guiView = uiGUIObject.AddComponent<GuideView>();
            UIButtonMessage btn = uiGUIObject.GetComponentInChildren<UIButtonMessage>();
            if (btn != null)
            {
                ActionMessage = btn.functionName;
                ActionArg = btn.message;
                btn.target = guiView.gameObject;
                btn.functionName = "NextStep";
            }
        }
    }

    /// <summary>
    /// Every set saves the module index under the user-specific key, so progress survives a
    /// restart.
    /// </summary>
    private int ModuleIndex
    {
        get
        {
            return moduleIndex;
        }
        set
        {
            moduleIndex = value;
            //记忆模块索引
            PlayerPrefs.SetInt(GameData.singleTon().username + ":GuideMananger.ModuleIndex", value);
            PlayerPrefs.Save();
        }
    }
}
