using System;
using GameServerStandIn;
using UnityEngine;
using Xunit;

// The social area: caravans, the activities of the ActivityScene, the archery draw, the quiz, the prize
// pool, chat, mail, announcements and notices, settings and the server's pushes, as a player taps through them.
public class SocialTests
{
    // A new player on the main map; pSetup changes the stand-in's player there (test-only setup).
    static GameSession onMap(string pAccount, Action<PlayerState> pSetup = null)
    {
        // Unlike the shop helper, this one neither waits for the recharge list nor takes a start
        // setting.
        GameSession session = new GameSession();
        session.newPlayer(pAccount, "P" + pAccount);
        pSetup?.Invoke(session.player(pAccount));
        return session;
    }

    static bool active(string pName)
    {
        // GameObject.Find returns only active objects, so this is true while an object of that
        // name is active.
        return GameObject.Find(pName) != null;
    }

    [Fact]
    public void aCaravanTappedOnTheMapGivesItsSilverAndLeavesTheOther()
    {
        using (GameSession s = onMap("cara"))
        {
            s.waitFor("treasure_ship(Clone)");
            Transform carriage = GameObject.Find("treasure_carriage(Clone)").transform;
            float x = carriage.localPosition.x;
            // The x position is sampled once; the wait passes as soon as the carriage has moved,
            // which shows the caravans are animating.
            Assert.True(s.runUntil(() => carriage.localPosition.x != x), "the caravan does not move");
            s.tap("treasure_carriage(Clone)");
            // The carriage gives 2000 silver on top of the starting 10000.
            s.waitFor("money: 12000");
            Assert.True(s.runUntil(() => !s.screen().Contains("treasure_ship(Clone)")), s.screen());
            Assert.Contains("labelTitle: GetItem_Get", s.screen());
            // One caravan is left on the server after the tap.
            Assert.Equal(1, s.player("cara").caravansLeft);
        }
    }

    // each caravan push re-arms the caravans; a tap still takes one caravan, not one per push
    [Fact]
    public void aSecondCaravanTapTakesOnlyTheSecondCaravan()
    {
        using (GameSession s = onMap("car2"))
        {
            s.waitFor("treasure_ship(Clone)");
            s.tap("treasure_carriage(Clone)");
            s.waitFor("money: 12000");
            Assert.True(s.runUntil(() => !s.screen().Contains("treasure_ship(Clone)")));
            s.tap("treasure_carriage(Clone)");
            // The second tap adds another 2000, taking 12000 to 14000.
            s.waitFor("money: 14000");
            // This waits 0.5 so that any extra take caused by a repeated push would have time to
            // appear.
            s.runUntil(() => false, 0.5);
            Assert.DoesNotContain("errorLabel", s.screen());
            // Exactly two successful 12041 replies means one take for each tap.
            Assert.Equal(2, s.serverLog.FindAll(pLine => pLine.Contains("game <- 12041 codeState 1")).Count);
        }
    }

    [Fact]
    public void visitingTheEmperorOpensItsOwnActivityAndRestoresEnergy()
    {
        using (GameSession s = onMap("visi"))
        {
            s.tap("buttonVisitEmperor");
            s.waitFor("labelCount:");
            // The visit opens its own scene; the declare-war scene must stay inactive.
            Assert.False(active("DeclareWarScene"));
            s.tap("buttonVisit");
            s.waitFor("labelDoneCount:");
            Assert.Equal(1, s.player("visi").visitCount);
            s.tap("buttonBack");
            // Leaving the visit shows energy restored to 80.
            s.waitFor("playerEnergy: 80/60");
        }
    }

    [Fact]
    public void declaringWarOpensTheDeclareWarActivityNotTheVisit()
    {
        using (GameSession s = onMap("decl"))
        {
            s.tap("buttonDeclareWar");
            // The test waits until the scene, its check data and the server's 12000 reply are all
            // present.
            Assert.True(s.runUntil(() => active("DeclareWarScene") && GameData.singleTon().activityDeclareWarCheckData != null && s.served("game <- 12000")));
            Assert.False(active("VisitEmperorScene"));
            // the war window is daily (data/activity.json), so what a declaration does depends on the hour
            bool open = GameData.singleTon().activityDeclareWarCheckData.state == (int)ActivityDeclareWarState.Available;
            // An open window shows the declaration part; otherwise the not-yet part shows and no
            // declare button exists.
            Assert.True(active(open ? "declarePart" : "notYetPart"));
            if (open)
            {
                s.tap("buttonDeclare");
                Assert.True(s.runUntil(() => active("donePart")));
            }
            else
            {
                Assert.DoesNotContain("buttonDeclare", s.screen());
            }
        }
    }

    [Fact]
    public void cookingAWineGivesItsExpToTheChosenHeroAndUsesTheWine()
    {
        using (GameSession s = onMap("cook"))
        {
            s.tap("buttonCook");
            Assert.True(s.runUntil(() => active("CookScene") && GameData.singleTon().activityCookCheckData != null));
            s.tap("chooseButton");
            s.tap("ArmyHeroCell(Clone)");
            s.tap("buttonGive");
            // The wine's exp leaves the chosen hero at Lv.3 with 250 of 450.
            s.waitFor("labelEXP: 250/450");
            Assert.Contains("labelLevel: Lv.3", s.screen());
            // One wine remains in the cook data after the give.
            Assert.Single(GameData.singleTon().activityCookCheckData.wines);
        }
    }

    [Fact]
    public void shakingTheGoldTreeCostsGoldAndGivesTheRewardShown()
    {
        using (GameSession s = onMap("tree"))
        {
            s.tap("buttonCook");
            Assert.True(s.runUntil(() => active("ActivityScene")));
            s.tap("activityButton_2");
            // Ten shakes a day, and one is used per shake.
            s.waitFor("labelChance: 10/10");
            s.tap("buttonShake");
            s.waitFor("labelChance: 9/10");
            // The reward is random, so the test reads it from the execute data. With a reward of
            // 30, gold goes 100 - 20 + 30 = 110.
            int reward = GameData.singleTon().activityGoldTreeExecuteData.rewardGold;
            Assert.Contains("fortuneLabel: +" + reward, s.screen());
            Assert.Equal(100 - 20 + reward, s.player("tree").gold);
        }
    }

    [Fact]
    public void shakingTheGoldTreeWithoutGoldShowsTheErrorAndChangesNothing()
    {
        // 10 gold is below the 20 a shake costs.
        using (GameSession s = onMap("poor", p => p.gold = 10))
        {
            s.tap("buttonCook");
            Assert.True(s.runUntil(() => active("ActivityScene")));
            s.tap("activityButton_2");
            s.waitFor("labelChance: 10/10");
            s.tap("buttonShake");
            s.waitFor("errorLabel: not enough gold");
            // The refused shake is not counted on the server.
            Assert.Equal(0, s.player("poor").goldTreeShakes);
        }
    }

    // a demand rolls its result, a change rolls it again (the free one, then for gold), the take pays that result
    // once and goes back to the first screen; the day's three are used, the fourth is refused
    [Fact]
    public void aDemandPaysTheResultTakenAndClosesIt()
    {
        // The demand needs the "veteran" start; the test below shows the refusal without it.
        using (GameSession s = new GameSession(pStart: "veteran"))
        {
            s.newPlayer("dema", "Pdema");
            s.tap("buttonCook");
            Assert.True(s.runUntil(() => active("ActivityScene")));
            s.tap("activityButton_3");
            s.waitFor("labelContribution: 1000");
            s.tap("buttonDemand");
            s.waitFor("labelFreeTimes: Activity_DemandFreeTimes 1");
            // While a result is pending, the demand button is replaced by the change and take
            // buttons.
            Assert.DoesNotContain("buttonDemand", s.screen());
            s.tap("buttonChange");
            s.waitFor("labelCost: Activity_DemandCost 10");
            // The roll is random, so the multiple is parsed from the last word of the
            // labelMultiple line. Trim drops the indentation of the screen dump.
            int multiple = int.Parse(Array.Find(s.screen().Split('\n'), pLine => pLine.Contains("labelMultiple:")).Trim().Split(' ')[^1]);
            // The reward line gives the base of 50, the multiple and their product. With a
            // multiple of 3, it reads 50 3 150.
            s.waitFor("labelReward: Activity_DemandRewards 50 " + multiple + " " + 50 * multiple);
            s.tap("buttonTake");
            // The take adds the product to the starting 1000, for example 1150 for a multiple of
            // 3.
            s.waitFor("labelContribution: " + (1000 + 50 * multiple));
            Assert.Contains("fortuneLabel: +" + 50 * multiple, s.screen());
            Assert.Contains("labelDemandTimes: Activity_DemandTimes [00FF00]2", s.screen());
            // The result screen is gone, so the view is back on its first screen.
            Assert.DoesNotContain("labelMultiple", s.screen());
            // The day's other two demands are rolled and taken without a change. The 1.2 wait
            // comes before each take.
            for (int i = 0; i < 2; i++)
            {
                s.tap("buttonDemand");
                s.waitFor("button buttonTake");
                s.runUntil(() => false, 1.2);
                s.tap("buttonTake");
                s.waitFor("button buttonDemand");
            }
            s.waitFor("labelDemandTimes: Activity_DemandTimes [FF0000]0");
            s.tap("buttonDemand");
            // With 0 demands left, the server refuses the fourth.
            s.waitFor("errorLabel: no demand left today");
            s.tap("buttonBack");
            s.waitFor("[scene land_0]");
        }
    }

    [Fact]
    public void theDemandIsClosedBelowLevelTen()
    {
        using (GameSession s = onMap("demb"))
        {
            s.tap("buttonCook");
            Assert.True(s.runUntil(() => active("ActivityScene")));
            s.tap("activityButton_3");
            // A new player has not reached the level the demand needs, so the activity refuses to
            // open and no contribution is shown.
            s.waitFor("errorLabel: GameLimit_Demand");
            Assert.DoesNotContain("labelContribution", s.screen());
        }
    }

    [Fact]
    public void theMeritListTakesTheRewardOfAPassedStagesTask()
    {
        using (GameSession s = onMap("mert"))
        {
            // the first stage is won
            s.tap("level01", "chooseMe");
            s.waitFor("labelChapterName: Chapter 1");
            s.tap("View_StageList(Clone)", "fight");
            s.closeTipsUntil("button exitButton");
            s.tap("exitButton");
            // Winning the first stage raises the player to LV.2, which passes the stage task the
            // merit list rewards.
            s.waitFor("playerLevel: LV.2");
            s.tap("buttonCook");
            Assert.True(s.runUntil(() => active("ActivityScene")));
            s.tap("activityButton_1");
            s.waitFor("button chooseButton");
            s.tap("chooseButton");
            s.waitFor("view   TipMultiItemView");
            // The reward is shown in the multi-item tip, and the row's choose button goes away, so
            // it cannot be taken twice.
            Assert.True(s.runUntil(() => !s.screen().Contains("chooseButton")), s.screen());
        }
    }

    [Fact]
    public void aMarriagePaysTheSkillsChosenForItTwiceTheirValue()
    {
        using (GameSession s = new GameSession())
        {
            // gold for three sure cards (test-only setup before the login)
            s.player("mars").gold = 150;
            s.newPlayer("mars", "Pmars");
            s.tap("buttonCook");
            Assert.True(s.runUntil(() => active("ActivityScene")));
            s.tap("activityButton_7");
            s.waitFor("labelTimes: Activity_MarryTimes [00FF00]3");
            s.tap("buttonChooseSkills");
            // No skills have been chosen yet, out of a limit of 5.
            s.waitFor("SkillList_AlreadyChoosed 0 5");
            // the attribute skill (tab 1), then the first battle skill (tab 2)
            s.tap("tab_1");
            // This waits until the list has switched to tab 1, so the tap that follows chooses the
            // attribute skill and not a battle skill left from the previous tab.
            Assert.True(s.runUntil(() => !s.screen().Contains("Arrow Rain") && s.screen().Contains("Iron Wall")));
            s.tap("chooseButton");
            s.waitFor("SkillList_AlreadyChoosed 1 5");
            s.tap("tab_2");
            s.waitFor("Arrow Rain");
            s.tap("chooseButton");
            s.waitFor("SkillList_AlreadyChoosed 2 5");
            s.tap("View_SkillMultipleChoose(Clone)", "sure");
            // a level-1 skill recycles for 10 points; doubling costs 20 gold a skill, the sure card 50
            s.waitFor("labelTotalSP: Activity_MarryTotalSP 20 X2");
            Assert.Contains("labelTotalGold: 40", s.screen());
            s.tap("buttonStartGuess");
            s.waitFor("labelTrickGold: 100");
            s.tap("brideCard_2");
            // The doubled value of 40 is paid, and gold falls from 150 to 50.
            s.waitFor("fortuneLabel: +40");
            s.waitFor("labelGold: 50");
            s.tap("TipGetFortuneView(Clone)", "closeView");
            // the paid skills are gone from the chooser: the second marriage pays the third
            s.waitFor("Activity_MarryTimes [00FF00]2");
            s.tap("buttonChooseSkills");
            // Only Piercing Thrust of the three can still be chosen.
            s.waitFor("labelName: Piercing Thrust");
            Assert.DoesNotContain("Iron Wall", s.screen());
            Assert.DoesNotContain("Arrow Rain", s.screen());
            s.tap("chooseButton");
            s.tap("View_SkillMultipleChoose(Clone)", "sure");
            // One skill makes 10 points, to be doubled.
            s.waitFor("Activity_MarryTotalSP 10 X2");
            s.tap("buttonStartGuess");
            s.waitFor("labelTrickGold: 50");
            s.tap("brideCard_2");
            s.waitFor("fortuneLabel: +20");
            // The two marriages paid 40 and 20, which total 60 points. Gold is now spent down to
            // 0.
            s.waitFor("labelSP: 60");
            s.waitFor("labelGold: 0");
        }
    }

    [Fact]
    public void anArcheryDrawCostsItsSilverAndShowsThePrize()
    {
        using (GameSession s = onMap("arch"))
        {
            s.tap("Button_ShootReward");
            // One draw costs 5000 silver.
            s.waitFor("labelCost: 5000");
            s.tap("startButton");
            s.tap("shootButton");
            s.waitFor("view   TipMultiItemView");
            // Ten draws of the first kind become nine.
            Assert.Equal(9, s.player("arch").shootLeft[0]);
            // The prize is random, so only an upper bound is checked. It allows up to 100 silver
            // back on the 5000 left.
            Assert.True(s.player("arch").silver <= 10000 - 5000 + 100);
        }
    }

    [Fact]
    public void theQuizCountsRightAnswersAndItsSilverIsTakenOnlyWhenAllAreAnswered()
    {
        using (GameSession s = onMap("quiz"))
        {
            // Check data is loaded before the question is asked for, and each request waits for
            // its reply.
            ActivityExamDataRequester.requestActivityExamCheckData();
            Assert.True(s.runUntil(() => GameData.singleTon().activityExamCheckData != null));
            ActivityExamDataRequester.requestActivityExamCheckQuestionData();
            Assert.True(s.runUntil(() => GameData.singleTon().activityExamCheckQuestionData != null));
            Assert.Equal("How many seats has a full army?", GameData.singleTon().activityExamCheckQuestionData.question);
            ActivityExamDataRequester.requestActivityExamGetRewardData();
            // Asking for the reward before all questions are answered is refused.
            s.waitFor("errorLabel: questions left");
            // The answer 3 to question 1 comes back with result 1, the right answer.
            ActivityExamDataRequester.requestActivityExamAnswerData(1, 3);
            Assert.True(s.runUntil(() => GameData.singleTon().activityExamAnswerData != null));
            Assert.Equal(1, GameData.singleTon().activityExamAnswerData.result);
            ActivityExamDataRequester.requestActivityExamAnswerAllData();
            ActivityExamDataRequester.requestActivityExamGetRewardData();
            // Once all are answered, the reward adds 500 silver to 10000.
            s.waitFor("money: 10500");
        }
    }

    [Fact]
    public void thePrizePoolShowsItsTitleAndItems()
    {
        using (GameSession s = onMap("pool"))
        {
            s.tap("buttonAddMoney");
            s.waitFor("TipMsg: Prize pool");
            Assert.Contains("Tab_msg: First recharge", s.screen());
            Assert.Contains("name: Order Card", s.screen());
        }
    }

    [Fact]
    public void aChatMessageSentShowsInTheListWithItsSender()
    {
        using (GameSession s = onMap("chat"))
        {
            s.tap("buttonChat");
            s.waitFor("inputContent");
            s.type("inputContent", "Hello all");
            s.tap("View_ChatList(Clone)", "sendContent");
            // The sender is shown in brackets as the name onMap gave, "P" plus the account.
            s.waitFor("[Pchat]");
            Assert.Contains("Hello all", s.screen());
        }
    }

    [Fact]
    public void feedbackIsThankedByAMailWhoseSilverIsTakenOnce()
    {
        using (GameSession s = onMap("mail"))
        {
            s.tap("buttonSettings");
            s.type("inputFeedBack", "Nice game");
            s.tap("View_Settings(Clone)", "sureFeedBack");
            // The feedback leads to one unread mail, announced by a notify.
            Assert.True(s.runUntil(() => GameData.singleTon().mailNotifyData != null && GameData.singleTon().mailNotifyData.unReadCount == 1));
            s.tap("View_Settings(Clone)", "closeView");
            s.tap("buttonMail");
            s.waitFor("Thank you");
            s.tap("View_MailList(Clone)", "chooseMail", "0");
            s.tap("View_MailList(Clone)", "take");
            // The mail holds 1000 silver, and the server marks it obtained.
            s.waitFor("money: 11000");
            Assert.True(s.player("mail").mails[0].obtained);
        }
    }

    [Fact]
    public void aCdKeyGivesItsItemsOnceAndIsRefusedTheSecondTime()
    {
        using (GameSession s = onMap("cdky"))
        {
            s.tap("buttonSettings");
            s.type("inputCDKey", "welcome");
            s.tap("View_Settings(Clone)", "sureCDKey");
            // The code adds 50 gold to the starting 100, together with an Order Card.
            s.waitFor("gold: 150");
            s.waitFor("labelItemName: Order Card");
            s.type("inputCDKey", "welcome");
            s.tap("View_Settings(Clone)", "sureCDKey");
            s.waitFor("errorLabel: code already used");
            // The refused second use leaves gold at 150.
            Assert.Equal(150, s.player("cdky").gold);
        }
    }

    [Fact]
    public void theNoticesScrollOnTheMapAndTheBoardCameOnEntering()
    {
        using (GameSession s = onMap("noti"))
        {
            s.waitFor("labelNotice: Caravans cross the map twice a day.");
            // The board data holds the entering board, whose first item is titled "Welcome".
            Assert.Equal("Welcome", GameData.singleTon().announceBoardData.boardItems[0].title);
        }
    }
}
