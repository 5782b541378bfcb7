using System;
using GameServerStandIn;
using UnityEngine;
using Xunit;

// The army area: arranging the army, the hero views, training, impart, compose and breach, decompose,
// recruiting and the hero stars, as a player taps through them.
public class ArmyTests
{
    // A new player on the main map; pSetup changes the stand-in's player first (test-only setup, before the login).
    // pStart: the servers' start setting ("veteran": a player well into the game, with every gate open).
    static GameSession onMap(string pAccount, Action<PlayerState> pSetup = null, string pStart = "")
    {
        GameSession session = new GameSession(pStart: pStart);
        PlayerState player = session.player(pAccount);
        // Holding stateLock keeps the setup from interleaving with other code that takes the same
        // lock on the shared PlayerState.
        lock (session.server.stateLock)
        {
            pSetup?.Invoke(player);
        }
        session.newPlayer(pAccount, "P" + pAccount);
        return session;
    }

    // the hero in the seat, as the client's arrangement has it (-1: an open seat, 0: none)
    static int inSeat(int pOrder)
    {
        // This reads the client's ArrangeData, not the server's PlayerState, so tests that expect
        // a change poll it through runUntil rather than reading it once.
        return ArrangeData.getArrangeHeroByOrder(pOrder).heroId;
    }

    // a veteran's army, once the login's announcement and sign-in are closed: its leading hero shows
    static void armyShown(GameSession pSession)
    {
        // The announcement is closed first. The sign-in list is then waited for and closed, and
        // the leader's model is waited for last, so callers can tap the model at once.
        pSession.tap("View_AnnounceList(Clone)", "closeView");
        pSession.waitFor("View_SignInList(Clone)");
        pSession.tap("View_SignInList(Clone)", "closeView");
        pSession.waitFor("thing  GuanYu_Model(Clone)");
    }

    // ... and it is tapped
    static void tapLeader(GameSession pSession)
    {
        armyShown(pSession);
        pSession.tap("GuanYu_Model(Clone)");
    }

    [Fact]
    public void aHeroJoinsTheOpenSeatAndSwapsSeatsWithTheLeader()
    {
        using (GameSession s = onMap("arr", null, "veteran"))
        {
            armyShown(s);
            s.tap("buttonBoard");
            // A veteran starts with one hero seated out of eight seats.
            s.waitFor("numberLabel: 1 / 8");
            s.tap("addHeroButton");
            s.waitFor("labelFunction: HeroList_Join");
            Assert.Contains("labelName: Spearman", s.screen());
            s.tap("chooseButton#3");
            s.waitFor("numberLabel: 2 / 8");
            // The chosen hero, 1004, lands in seat 1 beside the leader's seat 0, and the count
            // rises to 2 / 8.
            Assert.Equal(1004, inSeat(1));
            s.tap("ZhangFei_Model(Clone)");
            s.waitFor("labelLeftFunction: HeroList_Change");
            // The detail view opened by tapping the model is closed before the drag, which starts
            // from the model itself.
            s.tap("View_HeroDetail(Clone)", "closeView");
            s.drag("ZhangFei_Model(Clone)", "GuanYu_Model(Clone)");
            // Dropping the new hero on the leader's model swaps them: the client's seat 0 is
            // polled, then the server must hold order 0 for the same hero.
            Assert.True(s.runUntil(() => inSeat(0) == 1004), s.screen());
            Assert.Equal(0, s.player("arr").findHero(1004).order);
        }
    }

    [Fact]
    public void aStageWinToTheLevelOfASeatOpensItOnTheBoard()
    {
        // a stage's 70 lifts the player past level 2 to level 3, which opens the third seat
        using (GameSession s = onMap("lvs", p => p.prestige = 110))
        {
            s.tap("level01", "chooseMe");
            s.tap("View_StageList(Clone)", "fight");
            // Once the fight ends, tips are closed one by one until the exit button is on screen.
            s.closeTipsUntil("button exitButton");
            s.tap("exitButton");
            s.waitFor("playerLevel: LV.3");
            s.tap("buttonBoard");
            s.waitFor("numberLabel: 1 / 3");
        }
    }

    [Fact]
    public void aHeroOfTheLeadersLandJoiningTheArmyLightsTheLeadersRelation()
    {
        using (GameSession s = new GameSession())
        {
            // This is a fresh session made without onMap, so there is no setup and the start
            // setting is the default.
            s.newPlayer("rln", "Prln", "hero_0");
            s.tap("buttonHeroes");
            s.tap("checkButton");
            s.waitFor("labelName: Blade Captain");
            s.tap("tab_1#2");
            // Before a second hero joins, the relation is shown in red (FF0000).
            s.waitFor("relationDetail_0: [FF0000]Sworn Band");
            s.tap("View_HeroShow(Clone)", "closeView");
            s.tap("View_HeroList(Clone)", "closeView");
            s.tap("buttonBoard");
            // A new player has two seats, one of them filled.
            s.waitFor("numberLabel: 1 / 2");
            s.tap("addHeroButton");
            s.waitFor("labelName: Spearman");
            s.tap("chooseButton");
            s.waitFor("numberLabel: 2 / 2");
            s.tap("returnBtn");
            s.tap("buttonHeroes");
            s.tap("checkButton");
            s.waitFor("labelName: Blade Captain");
            s.tap("tab_1#2");
            // After the hero views are opened again, the same relation shows in green (00FF00).
            s.waitFor("relationDetail_0: [00FF00]Sworn Band");
        }
    }

    [Fact]
    public void aHeroOutOfTheArmyReplacesTheOneInTheSeatAndTakesItsEquipment()
    {
        using (GameSession s = onMap("rep", null, "veteran"))
        {
            armyShown(s);
            s.tap("buttonBoard");
            s.waitFor("numberLabel: 1 / 8");
            s.tap("GuanYu_Model(Clone)");
            s.waitFor("labelLeftFunction: HeroList_Change");
            // clickLeft on the detail opens the hero list in change mode (HeroList_Change) rather
            // than join mode.
            s.tap("View_HeroDetail(Clone)", "clickLeft");
            s.waitFor("labelFunction: HeroList_Change");
            s.tap("chooseButton#3");
            Assert.True(s.runUntil(() => inSeat(0) == 1004), s.screen());
            PlayerState p = s.player("rep");
            // The replaced hero leaves the army (order -1) and keeps no equipment, while 1004 now
            // holds three pieces.
            Assert.Equal(-1, p.findHero(p.roleHeroId).order);
            Assert.DoesNotContain(p.equips, e => e.heroId == p.roleHeroId);
            Assert.Equal(3, p.equips.FindAll(e => e.heroId == 1004).Count);
        }
    }

    [Fact]
    public void theHeroShowShowsTheLeadingHeroWithItsArmyAttributes()
    {
        using (GameSession s = onMap("show", null, "veteran"))
        {
            tapLeader(s);
            s.waitFor("labelPower:");
            string screen = s.screen();
            Assert.Contains("labelName: Blade Captain", screen);
            Assert.Contains("labelLevel: LV.30", screen);
            // The expected attack comes from the client's ArrangeData for hero 1001, so the check
            // is that the view shows that value, not a fixed number.
            Assert.Contains("labelAP: " + ArrangeData.getHeroAttribute(1001).ap, screen);
        }
    }

    [Fact]
    public void anotherPlayersHeroIsShownFromTheSeatsOfHisArmy()
    {
        using (GameSession s = onMap("chk"))
        {
            s.tap("FunctionManager", "openArenaListView");
            s.waitFor("nameLabel: Young Pine");
            s.tap("checkButton");
            s.waitFor("[scene CheckScene]");
            s.waitFor("thing  DianWei_Model(Clone)");
            s.tap("DianWei_Model(Clone)");
            s.waitFor("View_HeroCheck(Clone)");
            int heroId = CheckPlayerData.getTopPlayerHeroByOrder(0).heroID;
            Assert.Contains("labelName: " + HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype, heroId).heroName, s.screen());
        }
    }

    [Fact]
    public void aFreeRecruitAddsTheHeroAndShowsItThenTheNextCostsGold()
    {
        using (GameSession s = onMap("rec", p => p.gold = 50))
        {
            s.tap("functionButton_0");
            // One free recruit of this kind is offered at the start.
            s.waitFor("mediumFreeCount: 1");
            s.tap("buttonRecruit_1");
            s.waitFor("resultLabel: HeroRecruit_");
            PlayerState p = s.player("rec");
            int heroId = GameData.singleTon().heroRecruitExcuteData.heroID;
            Assert.Contains("nameLabel: " + HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype, heroId).heroName, s.screen());
            Assert.NotNull(p.findHero(heroId));
            // Gold stays at 50, because the free recruit costs nothing.
            Assert.Equal(50, p.gold);
            s.tap("buttonRecruitAgain");
            s.waitFor("mediumFreeCount: 0");
            s.tap("buttonRecruit_1");
            s.waitFor("not enough gold");
            // With no free recruit left, the same button is refused for lack of gold while 50 gold
            // is kept, so a paid recruit here costs more than 50.
            Assert.Equal(50, p.gold);
        }
    }

    [Fact]
    public void givingUpSoulsRaisesTheHeroStars()
    {
        using (GameSession s = onMap("star", null, "veteran"))
        {
            s.tap("functionButton_1");
            s.waitFor("labelCount: 45");
            s.tap("View_HeroStarCell(Clone)");
            s.tap("View_HeroStarCell(Clone)");
            // Two taps on the cell bring the shown experience to 80 of 100.
            s.waitFor("labelEXP: 80 / 100");
            s.tap("View_HeroStar(Clone)", "recycle");
            // Both replies are waited for before the count and the server's mantraExp are read.
            Assert.True(s.runUntil(() => s.served("game <- 3031 codeState 1") && s.served("game <- 13004")));
            // After the recycle, the count falls by two, from 45 to 43, and the server holds the
            // 80 as mantraExp.
            s.waitFor("labelCount: 43");
            Assert.Equal(80, s.player("star").mantraExp);
        }
    }

    [Fact]
    public void aTrainingOfferedForContributionIsAcceptedIntoTheHerosAttributes()
    {
        using (GameSession s = onMap("trn", null, "veteran"))
        {
            PlayerState p = s.player("trn");
            Hero hero = p.findHero(p.roleHeroId);
            // Potential is set on the server's hero before the train view is opened, so accepting
            // later shows it drop from 5 to 4.
            hero.potential = 5;
            tapLeader(s);
            s.tap("trainButton");
            s.waitFor("bApLabel:");
            s.tap("heroTrainView", "normalTrainOne");
            Assert.True(s.runUntil(() => s.served("game <- 5007 codeState 1") && GameObject.Find("makeSureButtons") != null), s.screen());
            int ap = GameData.singleTon().heroTrainResultData.trainAttribute.apChanged;
            // The offered gain and the base attack are both read before accepting, so before is
            // the attack without this training.
            int before = PlayerHeroData.getPlayerHeroData(GameData.singleTon().playerHeroData, hero.heroId).baseAttribute.ap;
            // The offer alone already charges: a veteran's 1000 contribution (see
            // trainingWithoutPotential) minus 10 leaves 990.
            Assert.Equal(990, p.jungong);
            s.tap("heroTrainView", "accept");
            s.waitFor("potentialLabel: 4");
            // The label must show before + ap, and the server must record ap in the first slot of
            // trained for the hero's pkid.
            Assert.Contains("bApLabel: " + (before + ap), s.screen());
            Assert.DoesNotContain("ChangeLabel:", s.screen());
            Assert.Equal(ap, p.trained[hero.pkid][0]);
        }
    }

    [Fact]
    public void aTrainingOfferLeftOpenIsOfferedAgainAfterAReload()
    {
        using (GameSession s = onMap("trr", null, "veteran"))
        {
            tapLeader(s);
            s.tap("trainButton");
            s.waitFor("potentialLabel: 10");
            s.tap("heroTrainView", "normalTrainOne");
            Assert.True(s.runUntil(() => s.served("game <- 5007 codeState 1") && GameObject.Find("makeSureButtons") != null), s.screen());
            // A second session on the same server and data path logs in again with enter, as a
            // reload would, while the first offer is still unanswered.
            using (GameSession second = new GameSession(s.server, s.dataPath))
            {
                second.enter("trr");
                second.waitFor("playerName: trr");
                tapLeader(second);
                second.tap("trainButton");
                second.waitFor("consumeLabel: 1");
                // The open offer comes back with consume 1 and potential 9, one below the 10 seen
                // before training, and accepting it is answered with codeState 1.
                Assert.Contains("potentialLabel: 9", second.screen());
                second.tap("heroTrainView", "accept");
                Assert.True(second.runUntil(() => second.served("game <- 5008 codeState 1")), second.screen());
            }
        }
    }

    [Fact]
    public void theTrainButtonOfTheHeroShowOpensItsTabAtLevelEight()
    {
        using (GameSession s = onMap("trb", null, "veteran"))
        {
            // a veteran's guide is over: no guide cover on the map
            Assert.False(s.runUntil(() => s.screen().Contains("10401(Clone)"), 2), s.screen());
            tapLeader(s);
            // The screen lists the train button with chooseTab, and tapping it brings up the
            // training labels.
            s.waitFor("button trainButton (chooseTab)");
            s.tap("trainButton");
            s.waitFor("bApLabel:");
        }
    }

    [Fact]
    public void trainingWithoutPotentialIsRefusedAndCostsNothing()
    {
        using (GameSession s = onMap("trp", null, "veteran"))
        {
            s.player("trp").findHero(s.player("trp").roleHeroId).potential = 0;
            tapLeader(s);
            s.tap("trainButton");
            s.waitFor("bApLabel:");
            s.tap("heroTrainView", "normalTrainOne");
            s.waitFor("not enough potential");
            // The refusal comes before any charge, so the veteran's 1000 contribution is
            // untouched.
            Assert.Equal(1000, s.player("trp").jungong);
        }
    }

    [Fact]
    public void soulsComposeANewHeroAndBreachAnOwnedOne()
    {
        using (GameSession s = onMap("soul", null, "veteran"))
        {
            PlayerState p = s.player("soul");
            s.tap("FunctionManager", "openView_HeroListSoul");
            s.waitFor("labelName: Cavalier");
            // chooseHero takes the row index as a string; row 0 is composed into a new hero, 1005.
            s.tap("View_HeroList(Clone)", "chooseHero", "0");
            Assert.True(s.runUntil(() => s.served("game <- 5006 codeState 1") && GameObject.Find("TipMultiItemView(Clone)") != null), s.screen());
            Assert.NotNull(p.findHero(1005));
            // After composing, 1005 still has 5 souls, as the label shows.
            Assert.Equal(5, p.soulCount(1005));
            s.waitFor("labelNumber: 5");
            s.tap("View_HeroList(Clone)", "chooseHero", "1");
            Assert.True(s.runUntil(() => s.served("game <- 5009 codeState 1")));
            // Row 1 is the owned 1004, which the breach leaves with one breakthrough, potential 20
            // and 2 souls.
            Assert.Equal(1, p.findHero(1004).breakThroughCount);
            Assert.Equal(20, p.findHero(1004).potential);
            Assert.Equal(2, p.soulCount(1004));
        }
    }

    [Fact]
    public void impartPassesAHerosExperienceToAnotherAndTheSourceIsGone()
    {
        using (GameSession s = onMap("imp", null, "veteran"))
        {
            PlayerState p = s.player("imp");
            s.tap("buttonHeroes");
            s.waitFor("labelName: Shield Guard");
            // The row index is found in the client's hero list, so the tap reaches 1003 wherever
            // it sits.
            int target = GameData.singleTon().playerHeroData.playerHeroes.FindIndex(h => h.heroID == 1003);
            s.tap("View_HeroList(Clone)", "chooseHero", target.ToString());
            s.waitFor("targetHeroName:");
            s.tap("View_HeroImpart(Clone)", "openHeroList");
            // The list opened from impart shares its name with the hero list already open, so
            // impartList finds it and chooseHero 0 is sent to it directly.
            Assert.True(s.runUntil(() => impartList() != null), s.screen());
            impartList().SendMessage("chooseHero", 0);
            s.waitFor("labelAvailableEXP: 342200");
            Assert.Contains("sourceHeroName: Archer Captain", s.screen());
            s.tap("View_HeroImpart(Clone)", "clickImpart80");
            Assert.True(s.runUntil(() => s.served("game <- 5012 codeState 1") && s.screen().Contains("targetHeroLevel: LV.27")), s.screen());
            Assert.Null(p.findHero(1002));
            // The target gains all the available experience, 3000 + 342200 = 345200, and the
            // source 1002 is removed on the server.
            Assert.Equal(3000 + 342200, p.findHero(1003).expSum);
        }
    }

    [Fact]
    public void aDecomposedHeroIsGoneAndLeavesItsSouls()
    {
        using (GameSession s = onMap("dec", null, "veteran"))
        {
            s.tap("buttonHeroes");
            s.waitFor("labelName: Archer Captain");
            s.tap("View_HeroList(Clone)", "decompose");
            s.waitFor("View_HeroMultipleCell(Clone)");
            s.tap("View_HeroMultipleCell(Clone)");
            s.waitFor("labelMessage:");
            s.tap("TipChooseView(Clone)", "sure");
            // The hero must leave both the screen's list and the server, which keeps 5 of its
            // souls.
            Assert.True(s.runUntil(() => s.served("game <- 5015 codeState 1") && !s.screen().Contains("labelName: Archer Captain")), s.screen());
            Assert.Null(s.player("dec").findHero(1002));
            Assert.Equal(5, s.player("dec").soulCount(1002));
        }
    }

    [Fact]
    public void reincarnationsUseTheCardsAndRunesOfTheirLevelAndRaiseTheHero()
    {
        using (GameSession s = onMap("rei", null, "veteran"))
        {
            PlayerState p = s.player("rei");
            tapLeader(s);
            s.waitFor("labelPower:");
            s.tap("reincarnateButton");
            s.waitFor("labelNewAP:");
            Assert.Contains("labelReincarnateName: HeroReincarnate_Name 10 1", s.screen());
            // The offered new attack is read before executing; after the reply the view must show
            // it as the old attack, since it is now current.
            string newAP = GameData.singleTon().heroReincarnateCheckData.newAttribute.ap.ToString();
            s.tap("heroReincarnateView", "executeReincarnate");
            Assert.True(s.runUntil(() => s.served("game <- 5017 codeState 1") && s.screen().Contains("labelOldAP: " + newAP)), s.screen());
            // the second reincarnation's row: a higher hero level and twice the items
            s.waitFor("labelReincarnateName: HeroReincarnate_Name 15 2");
            Assert.Contains("labelMatCount: 20/20", s.screen());
            Assert.Equal(1, p.findHero(p.roleHeroId).reincarnLevel);
            // The first reincarnation must leave two of item 9015001.
            Assert.Equal(2, p.items.Find(i => i.itemId == 9015001).count);
            s.tap("heroReincarnateView", "executeReincarnate");
            s.waitFor("labelReincarnateName: HeroReincarnate_Name 20 3");
            Assert.Equal(2, p.findHero(p.roleHeroId).reincarnLevel);
            // The second must use up every 9016001 item.
            Assert.Null(p.items.Find(i => i.itemId == 9016001));
        }
    }

    [Fact]
    public void aReincarnationWithoutItsCardIsRefused()
    {
        using (GameSession s = onMap("rel", null, "veteran"))
        {
            // Every 9016001 item is removed before anything is tapped, and even the first
            // reincarnation must then be refused, with the level kept at 0.
            s.player("rel").items.RemoveAll(i => i.itemId == 9016001);
            tapLeader(s);
            s.waitFor("labelPower:");
            s.tap("reincarnateButton");
            s.waitFor("labelNewAP:");
            s.tap("heroReincarnateView", "executeReincarnate");
            s.waitFor("not enough items");
            Assert.Equal(0, s.player("rel").findHero(s.player("rel").roleHeroId).reincarnLevel);
        }
    }

    /// <summary>
    /// Returns the first View_HeroList whose title object is active, or null while there is none. A
    /// destroyed list compares equal to null under Object's ==, so it is skipped.
    /// </summary>
    static GameObject impartList()
    {
        foreach (GameObject g in EngineHost.allObjects())
        {
            View_HeroList list = g.GetComponent<View_HeroList>();
            if (list != null && list.title.activeSelf)
            {
                return list.gameObject;
            }
        }
        return null;
    }
}
