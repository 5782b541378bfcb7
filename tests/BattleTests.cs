using System;
using GameServerStandIn;
using UnityEngine;
using Xunit;

// Stages, battles and PvP, as a player taps through them from the main map.
public class BattleTests
{
    // A new player on the main map with the first chapter's stage list open.
    static GameSession stageList(string pAccount, Action<PlayerState> pSetup = null)
    {
        GameSession session = new GameSession();
        // The setup runs on the stored player before newPlayer, and later asserts rely on its
        // changes, such as three stars or used-up challenges.
        pSetup?.Invoke(session.player(pAccount));
        // The display name is the account in upper case, which tests later wait for, as in
        // "playerName: TLK".
        session.newPlayer(pAccount, pAccount.ToUpper());
        session.tap("level01", "chooseMe");
        // Waiting for the chapter label makes sure the stage list is open before a test taps into
        // it.
        session.waitFor("labelChapterName: Chapter 1");
        return session;
    }

    [Fact]
    public void stageFightIsPlayedToTheWinBoardAndBackOnTheMapTheRewardsShow()
    {
        using (GameSession session = stageList("sid"))
        {
            session.waitFor("labelMoney: 200");
            session.tap("View_StageList(Clone)", "fight");
            session.waitFor("[scene scene_03]");
            // The longer wait lets the fight play out before the win board's fortune label
            // appears.
            session.waitFor("fortuneLabel: 200", 60);
            Assert.Contains("expLabel: EXP + 70", session.screen());
            // Tips that cover the win board are closed one by one until the exit button is shown.
            session.closeTipsUntil("button exitButton");
            session.tap("exitButton");
            // The win lifts the player to level 2 with nothing yet towards the 110 exp the next
            // level needs.
            session.waitFor("playerExp: 0/110");
            Assert.Contains("playerLevel: LV.2", session.screen());
            // the stage's 200 and the level's 1000
            Assert.Contains("money: 11200", session.screen());
            // A fight costs one order, so the player has 9 of 10 left.
            Assert.Contains("playerOrder: 9/10", session.screen());
            // Winning gave stage 101 all three stars and opened stage 102.
            Assert.Equal(3, GameData.singleTon().playerStageData.playerStages.Find(s => s.stageID == 101).starLevel);
            Assert.True(PlayerStageData.isStageTaken(102));
            // the list, opened again, counts the stage's stars up
            session.tap("level01", "chooseMe");
            session.waitFor("labelStarCount: 3/36");
        }
    }

    /// <summary>
    /// A replay must reuse the recorded fight: the server sees the fight request only once and the
    /// challenge count stays at 1.
    /// </summary>
    [Fact]
    public void aReplayPlaysTheSameFightAgainWithoutAskingTheServer()
    {
        using (GameSession session = stageList("rep"))
        {
            session.tap("View_StageList(Clone)", "fight");
            session.closeTipsUntil("button replayButton");
            session.tap("replayButton");
            session.waitFor("[scene TransitionScene]");
            session.waitFor("button exitButton", 60);
            // The server log is locked while it is searched, because it is shared.
            lock (session.serverLog)
            {
                Assert.Single(session.serverLog.FindAll(l => l.Contains("game <- 2000 ")));
            }
            Assert.Equal(1, session.player("rep").stages[0].clgCount);
        }
    }

    [Fact]
    public void aLostStageFightShowsTheFailBoardAndOpensNothing()
    {
        using (GameSession session = stageList("los"))
        {
            // An enemy attack of 5000 makes sure the stage is lost.
            session.server.data.table("battle")["stageEnemies"]["ap"] = 5000;
            session.tap("View_StageList(Clone)", "fight");
            session.waitFor("button failExit", 60);
            session.tap("failExit");
            session.waitFor("playerOrder: 9/10");
            // A loss gives no exp, and the stage keeps zero stars while its one challenge is still
            // counted.
            Assert.Contains("playerExp: 0/70", session.screen());
            StageProgress first = session.player("los").stages[0];
            Assert.Equal(0, first.starCount);
            Assert.Equal(1, first.clgCount);
            Assert.False(PlayerStageData.isStageTaken(102));
        }
    }

    // stage 1-2 carries a talk: it opens the fight and closes it after the win board
    [Fact]
    public void aStagesTalkIsShownBeforeTheFightAndAfterTheWinBoard()
    {
        // Stage 1-1 is won first, so that 1-2 is the stage the list offers next.
        using (GameSession session = stageList("tlk"))
        {
            session.tap("View_StageList(Clone)", "fight");
            session.closeTipsUntil("button exitButton");
            session.tap("exitButton");
            session.waitFor("playerName: TLK");
            session.tap("level01", "chooseMe");
            session.waitFor("labelStageName: Stage 1-2");
            session.tap("View_StageList(Clone)", "fight");
            // Each tap on a speaker's panel moves the talk to its next line. The closing line only
            // shows after the win board is left, and the map follows it.
            session.waitFor("heroLabel: Open the pass!");
            session.tap("heroPanel");
            session.waitFor("enemyLabel: None shall pass.");
            session.tap("enemyPanel");
            session.closeTipsUntil("button exitButton");
            session.tap("exitButton");
            session.waitFor("enemyLabel: The pass is yours.");
            session.tap("enemyPanel");
            session.waitFor("[scene land_0]");
        }
    }

    // numbers in a line of a talk are its text; only a 0 or 1 opening a line names the speaker
    [Fact]
    public void aTalkLineWithNumbersIsShownWhole()
    {
        using (GameSession session = stageList("tln"))
        {
            int chapter;
            // A talk is stored as lines of "speaker:text" separated by CRLF, and speaker 0 speaks
            // on the hero panel and 1 on the enemy panel. The chapter number returned through out
            // is not used here.
            GameServerStandIn.Stage.find(session.server, 101, out chapter)["startTalk"] = "0:Hold 10 days, 1 more!\r\n1:We are 100.\r\n";
            session.tap("View_StageList(Clone)", "fight");
            session.waitFor("heroLabel: Hold 10 days, 1 more!");
            session.tap("heroPanel");
            session.waitFor("enemyLabel: We are 100.");
        }
    }

    // morale follows the sides' force: enemies of greater force have it, and the initiative
    [Fact]
    public void strongerEnemiesHaveTheHigherMoraleAndTheInitiativeAndAreMissed()
    {
        using (GameSession session = stageList("mor"))
        {
            // Raising the enemies' wl to 5000 is what gives them the greater force.
            session.server.data.table("battle")["stageEnemies"]["wl"] = 5000;
            session.tap("View_StageList(Clone)", "fight");
            session.waitFor("moraleLabel: 1000");
            BattleStageDetailData detail = GameData.singleTon().battleStageDetailData;
            // A firstChance of 0 means the heroes do not move first.
            Assert.Equal(0, detail.firstChance);
            // against that force the heroes' blows may miss (the draws are seeded by the fighters)
            Assert.Contains(detail.rounds, r => r.actions != null && r.actions.Exists(a => a.sufferers.Exists(h => h.isHit == 0)));
        }
    }

    [Fact]
    public void arenaFightAgainstTheLowestRivalIsWonForContributionAndTheLadderPlacesSwap()
    {
        using (GameSession session = stageList("ara"))
        {
            session.tap("View_StageList(Clone)", "closeView");
            session.tap("FunctionManager", "openArenaListView");
            session.waitFor("nameLabel: Young Pine");
            Assert.Contains("rankLabel: 8", session.screen());
            // the seventh listed: the top ten first, then the places around the player's
            session.tap("View_ArenaList(Clone)", "fightPlayer", "6");
            session.waitFor("[scene scene_04]");
            session.waitFor("button exitButton", 60);
            session.waitFor("fortuneLabel: 20");
            session.tap("exitButton");
            // An arena fight costs 2 of the player's 60 energy.
            session.waitFor("playerEnergy: 58/60");
            // After the win the player holds seventh place on the ladder, one place up from
            // eighth.
            Assert.Equal(7, Arena.ladder(session.server).IndexOf(GameData.singleTon().playerData.playerID) + 1);
            // The contribution stored on the server matches the 20 shown on the win board.
            Assert.Equal(20, session.player("ara").jungong);
        }
    }

    [Fact]
    public void theArenasBestIsCheckedInTheCheckSceneAndTheWayBackLeadsToTheMap()
    {
        using (GameSession session = stageList("chk"))
        {
            session.tap("View_StageList(Clone)", "closeView");
            session.tap("FunctionManager", "openArenaListView");
            // The first name shown is the arena's best, whose check button opens CheckScene.
            session.waitFor("nameLabel: Iron Wall");
            session.tap("checkButton");
            session.waitFor("[scene CheckScene]");
            session.waitFor("playerName: Iron Wall");
            Assert.Contains("playerLevel: LV.30", session.screen());
            session.tap("buttonReturn");
            session.waitFor("playerName: CHK");
        }
    }

    [Fact]
    public void sweepOfAThreeStarStageGivesItsRewardsWithoutAFightAndCountsDown()
    {
        // Only a three-star stage can be swept, so the setup gives stage 101 three stars.
        using (GameSession session = stageList("swe", p => p.stages[0].starCount = 3))
        {
            session.tap("View_StageList(Clone)", "sweep");
            session.waitFor("labelSweepCount: 10/10");
            session.tap("startButton");
            // One sweep uses one of the ten challenges.
            session.waitFor("labelSweepCount: 9/10");
            session.tap("stopButton");
            // the sweep's result (the stage list shows the stage's 200 too)
            session.waitFor("labelPrestige: 70\n  label  labelMoney: 200");
            session.waitFor("labelItemName: Iron Helmet");
            Assert.Contains("playerOrder: 9/10", session.screen());
            // A sweep counts as a challenge in the stored progress.
            Assert.Equal(1, session.player("swe").stages[0].clgCount);
        }
    }

    [Fact]
    public void aStageWithNoChallengesLeftOffersTheResetWhichNeedsGold()
    {
        // Ten challenges used means the stage is full, and 5 gold is too little for the reset.
        using (GameSession session = stageList("ful", p => { p.stages[0].clgCount = 10; p.gold = 5; }))
        {
            session.tap("View_StageList(Clone)", "fight");
            session.waitFor("view   BuyStageChallengeTipView");
            session.tap("BuyStageChallengeTipView(Clone)", "OnConfirm");
            session.waitFor("errorLabel: not enough gold");
            // While the reset is refused, no fight request reaches the server.
            Assert.False(session.served("game <- 2000 "));
            session.player("ful").gold = 50;
            session.tap("BuyStageChallengeTipView(Clone)", "OnConfirm");
            session.waitFor("labelCount: 0/10");
            // The reset cost 10 gold, taking 50 down to 40, and the count starts again at 0 of 10.
            Assert.Equal(40, session.player("ful").gold);
        }
    }

    [Fact]
    public void bossFightWhileTheBossIsOutHitsItForTokensAndRanksThePlayer()
    {
        using (GameSession session = stageList("bos"))
        {
            // the boss is out from the start of this hour for two hours
            session.server.data.table("boss")["openHours"] = new System.Text.Json.Nodes.JsonArray(DateTime.Now.Hour);
            session.server.data.table("boss")["openMinutes"] = 120;
            session.tap("View_StageList(Clone)", "closeView");
            session.tap("FunctionManager", "openBoss");
            session.waitFor("[scene BossScene]");
            session.waitFor("button buttonFightDetail");
            session.tap("buttonFightDetail");
            session.waitFor("button battleButton");
            session.tap("inspireButton");
            // Inspiring costs gold, leaving 90.
            session.waitFor("labelGold: 90");
            session.tap("battleButton");
            session.waitFor("labelRecoverTimer", 60);
            Assert.Contains("labelBossToken: 4", session.screen());
            session.tap("rtRankButton");
            session.tap("rtRankView", "requestData");
            session.waitFor("labelName: BOS");
            // The player is the only one who hit the boss, so their damage is all of it.
            Assert.Equal(GameData.singleTon().bossRTPlayerRankData.myDamage, GameData.singleTon().bossRTPlayerRankData.totalDamage);
            Assert.True(GameData.singleTon().bossRTPlayerRankData.myDamage > 0);
        }
    }
}
