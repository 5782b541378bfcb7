/*
 * Plays the fight through from the main map. road stores a player past stage 612, lets an optional
 * setup shape the stored run, creates the account, and opens the fight through scene. toStop rolls
 * the road to its first stop and waits for what that stop shows. Through the setup, tests choose
 * which stop appears (a wave, an increment, a reward box) and its food, and then check the screen
 * and the run the server stores.
 */
using System;
using GameServerStandIn;
using UnityEngine;
using Xunit;

// The fight through, as a player taps through it from the main map.
public class FightThroughTests
{
    // A player past stage 612 (the fight through's limit) on the main map, the fight through opened and its road
    // shown; pSetup sets up the player's run first.
    static GameSession road(string pAccount, Action<FightThroughRun> pSetup = null)
    {
        GameSession session = new GameSession();
        PlayerState p = session.player(pAccount);
        // Three stars on stage 612 put the player past the fight through's limit.
        p.stages.Add(new StageProgress { stageId = 612, starCount = 3 });
        if (pSetup != null)
        {
            // startDay(2) is called only when a setup is given, so the setup always edits a
            // started day's run.
            p.fightThrough.startDay(2);
            pSetup(p.fightThrough);
        }
        session.newPlayer(pAccount, pAccount.ToUpper());
        session.tap("FunctionManager", "openFightThrough");
        session.waitFor("[scene FightThroughScene]");
        session.waitFor("button buttonStart");
        return session;
    }

    // the road rolled to the first stop, the choice of the run's state shown
    static void toStop(GameSession pSession, string pShown)
    {
        pSession.waitFor("button buttonStart");
        pSession.tap("buttonStart");
        pSession.waitFor(pShown);
    }

    [Fact]
    public void aWaveIsFoughtInTheSceneAndItsFoodShowsOnTheRoad()
    {
        using (GameSession session = road("ftw"))
        {
            Assert.Contains("challengeTimeLeft: 2", session.screen());
            toStop(session, "labelVS: 1 VS 2");
            session.tap("eliteBox");
            session.waitFor("button goOnButton", 60);
            // An elite box multiplies the wave's food by 3, and the road then shows 9 food.
            Assert.Contains("foodMultiple: X3", session.screen());
            session.waitFor("currentFood: 9", 30);
            Assert.Contains("highestWaveLabel: 1", session.screen());
            // After the win the run stands at wave 2.
            Assert.Equal(2, session.player("ftw").fightThrough.wave);
        }
    }

    [Fact]
    public void aLostWaveEndsTheRunAndTheNextOffersTheInitialIncrementFromItsFood()
    {
        // With 20 total food, the lost run earns the next run a +4% initial increment to attack
        // and magic.
        using (GameSession session = road("ftl", r => r.totalFood = r.food = 20))
        {
            session.server.data.table("battle")["stageEnemies"]["ap"] = 5000;
            toStop(session, "labelVS");
            session.tap("normalBox");
            session.waitFor("button failExit", 60);
            session.tap("failExit");
            session.waitFor("challengeTimeLeft: 1");
            toStop(session, "apInitialLabel: +4%");
            session.tap("buttonTakeIncrement");
            session.waitFor("apLabel: +4%");
            Assert.Contains("mpLabel: +4%", session.screen());
        }
    }

    [Fact]
    public void anIncrementBoughtWithFoodRaisesItsAttributeAndNotEnoughFoodIsRefused()
    {
        // State 2 makes the first stop an increment, and 7 food is enough for the first attribute
        // but not for the third.
        using (GameSession session = road("fta", r => { r.state = 2; r.food = r.totalFood = 7; }))
        {
            toStop(session, "increment: +10%");
            session.tap("Scene_FightThrough", "chooseAdditionIncrement", "2");
            session.waitFor("not enough food");
            // A refused increment leaves hp at 0.
            Assert.Equal(0, session.player("fta").fightThrough.hp);
            session.tap("attributeButton_0");
            session.waitFor("apLabel: +5%");
            // The attack increment costs 5 food, which leaves 2.
            Assert.Contains("currentFood: 2", session.screen());
            Assert.Contains("hpLabel: +0%", session.screen());
        }
    }

    [Fact]
    public void theRewardBoxShowsItsRewardsAndTakingThemGivesThem()
    {
        // State 3 makes the first stop the reward box.
        using (GameSession session = road("ftr", r => r.state = 3))
        {
            toStop(session, "count: + 1000");
            session.tap("buttonSure");
            session.waitFor("labelVS", 30);
            PlayerState p = session.player("ftr");
            // Taking the reward adds its 1000 silver, making 11000, and the run goes back to state
            // 0.
            Assert.Equal(11000, p.silver);
            Assert.Equal(0, p.fightThrough.state);
        }
    }

    [Fact]
    public void theRankingListsTodaysRunsByArmySizeAndARankedPlayerIsChecked()
    {
        // The best wave and food set here become the player's entry in today's ranking.
        using (GameSession session = road("ftk", r => { r.bestWave = 7; r.bestFood = 30; }))
        {
            session.tap("buttonRank");
            session.waitFor("nameLabel: FTK");
            Assert.Contains("rankLabel: 1", session.screen());
            Assert.Equal(7, GameData.singleTon().fightThroughRankData.rankPlayers[0].maxWave);
            session.tap("View_FightThroughRankCell(Clone)");
            session.waitFor("[scene CheckScene]");
            session.waitFor("playerName: FTK");
            session.tap("buttonReturn");
            session.waitFor("[scene FightThroughScene]");
            // Coming back from CheckScene reopens the ranking list, not just the road.
            session.waitFor("view   View_FightThroughRankList(Clone)");
        }
    }

    [Fact]
    public void beforeStage612TheFightThroughIsNotAvailableAndNoRunIsLeftDaysEnd()
    {
        using (GameSession session = new GameSession())
        {
            session.newPlayer("ftn", "FTN");
            session.tap("FunctionManager", "openFightThrough");
            session.waitFor("button buttonStart");
            session.tap("buttonStart");
            session.waitFor("FightThrough_NotAvailable");
            // The detail data the client received marks the fight through as closed.
            Assert.Equal(0, GameData.singleTon().fightThroughDetailData.isOpen ? 1 : 0);
        }
        // With no runs left, starting is refused with the no-fight-time message.
        using (GameSession session = road("fto", r => r.runsLeft = 0))
        {
            session.tap("buttonStart");
            session.waitFor("FightThrough_NoFightTime");
        }
    }
}
