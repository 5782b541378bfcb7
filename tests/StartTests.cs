using System;
using System.IO;
using UnityEngine;
using Xunit;

// From the start to the main map (the session and the tutorial), as a player taps through it.
public class StartTests
{
    [Fact]
    public void typedAccountIsKeptAndOfferedAgainAtTheNextStart()
    {
        using (GameSession first = new GameSession())
        {
            first.enter("cid");
            first.waitFor("[scene Prolog]");
            // The second session reuses the server and data path, so it reads the credentials
            // saved by the first.
            using (GameSession second = new GameSession(first.server, first.dataPath))
            {
                second.waitFor("inputUser: cid");
                Assert.Contains("inputPassword: secret", second.screen());
            }
        }
    }

    [Fact]
    public void serverListShowsTheServersNewestFirstAndEnterGoesToTheGameServerItNames()
    {
        using (GameSession session = new GameSession())
        {
            session.signIn("dan");
            string screen = session.screen();
            // IndexOf positions in the screen dump show that server 2 is listed above server 1.
            Assert.True(screen.IndexOf("server_2: Server 2 (open)") < screen.IndexOf("server_1: Server 1 (not open)"), screen);
            session.tap("buttonEnter");
            session.waitFor("[scene Prolog]");
            Assert.Equal("127.0.0.1", GameData.singleTon().ipAdd);
            Assert.Equal(session.server.socketPort, GameData.singleTon().port);
        }
    }

    [Theory]
    [InlineData(GameChannel.Android49U)]
    [InlineData(GameChannel.AndroidOppo)]
    public void aChannelWhoseSdkSignsInShowsTheServerListWithoutATap(GameChannel pChannel)
    {
        // The channel is static, so the finally block restores Inner even when the wait fails, and
        // later tests keep the default.
        Host.Scenes.channel = pChannel;
        try
        {
            using (GameSession session = new GameSession())
            {
                session.waitFor("server_2: Server 2 (open)");
            }
        }
        finally
        {
            Host.Scenes.channel = GameChannel.Inner;
        }
    }

    [Fact]
    public void aServerThatIsNotOpenShowsItsMessageAndIsNotEntered()
    {
        using (GameSession session = new GameSession())
        {
            session.signIn("eve");
            session.tap("server_1");
            session.tap("buttonEnter");
            session.waitFor("errorLabel: Login_WaitForServerList");
            // This runs 0.3 so that any late scene change or login would show before the checks.
            session.runUntil(() => false, 0.3);
            // The game stays on ChooseServer and never sends the 3000 login.
            Assert.Equal("ChooseServer", Application.loadedLevelName);
            Assert.False(session.served("game <- 3000"));
        }
    }

    [Fact]
    public void aRefusedCertificationShowsItsMessageAndIsNotAskedAgain()
    {
        using (GameSession session = new GameSession())
        {
            session.signIn("ray");
            // the server closes after the list was given
            session.server.settings.servers.Find(s => s.serverId == 2).status = 0;
            session.tap("buttonEnter");
            session.waitFor("errorLabel: server 2 is not open");
            session.runUntil(() => false, 1.5);
            // Over the 1.5 wait, the certification is requested only once, and no queue starts.
            Assert.Single(session.serverLog.FindAll(l => l.Contains("/AuthServer/")));
            Assert.DoesNotContain("labelQueue", session.screen());
        }
    }

    [Fact]
    public void aServerWithAQueueShowsThePlaceAsItNearsAndThenLetsThePlayerIn()
    {
        using (GameSession session = new GameSession())
        {
            // Two places ahead: the label counts down one place per second before the prologue
            // loads.
            session.server.settings.servers.Find(s => s.serverId == 2).queue = 2;
            session.enter("que");
            session.waitFor("labelQueue: 2/2 2s");
            session.waitFor("labelQueue: 1/2 1s");
            session.waitFor("[scene Prolog]");
        }
    }

    [Fact]
    public void theCgLinesAndThePrologueBattlesPlayTheSkipJumpsToTheThirdAndThenTheNameIsAsked()
    {
        using (GameSession session = new GameSession())
        {
            session.enter("pia");
            session.waitFor("lable1: The land is at war, and the border towns burn.");
            session.waitFor("lable2: Captain! Riders from the east are at the gate!");
            session.waitFor("buttonSkip");
            Assert.Contains("nameLabel: Spearman", session.screen());
            // The wait allows up to 60 for the second battle to reach the Cavalier.
            session.waitFor("nameLabel: Cavalier", 60);
            session.tap("buttonSkip");
            // The skip goes straight to the third unit, the Shield Guard.
            session.waitFor("nameLabel: Shield Guard");
            session.waitFor("buttonSureName", 60);
            // The end of the CG is reported with command 3052.
            Assert.True(session.served("game <- 3052 codeState 1"));
        }
    }

    [Fact]
    public void newPlayerPassesPrologueAndCreatesTheCharacterThenSeesTheMainMap()
    {
        using (GameSession session = new GameSession())
        {
            session.enter("fay");
            session.waitFor("buttonSkip");
            session.tap("buttonSkip");
            session.waitFor("buttonRandomName");
            Assert.True(session.runUntil(() => session.served("game <- 3052")), "the end of the CG was not reported");
            session.tap("buttonRandomName");
            // A random name must arrive before a typed name replaces it.
            Assert.True(session.runUntil(() => GameData.singleTon().RandomName != null && GameData.singleTon().RandomName.Length > 0));
            session.type("inputName", "Fay");
            session.tap("buttonSureName");
            session.nameTaken();
            session.tap("hero_1");
            session.waitFor("buttonSureRole");
            session.tap("buttonSureRole");
            session.waitFor("playerName: Fay");
            string screen = session.screen();
            Assert.Contains("playerLevel: LV.1", screen);
            Assert.Contains("gold: ", screen);
            // Each of these commands must have been answered successfully after the main map
            // loads.
            foreach (int cmd in new[] { 3010, 3011, 9000, 5005, 5010, 6000, 7000, 7007, 8000, 14000, 22000, 5000, 8002 })
            {
                Assert.True(session.served("game <- " + cmd + " codeState 1"), cmd + " not loaded");
            }
        }
    }

    [Fact]
    public void theRoleIsConfirmedOnlyOnceAHeroIsChosenAndAgainAfterChoosingAnother()
    {
        using (GameSession session = new GameSession())
        {
            session.enter("ned");
            session.prologue();
            session.type("inputName", "Ned");
            session.tap("buttonSureName");
            session.nameTaken();
            Assert.DoesNotContain("buttonSureRole", session.screen());
            session.tap("hero_0");
            session.waitFor("buttonSureRole");
            session.tap("hero_2");
            // Choosing another hero hides the confirm button until that hero's effect is shown
            // again.
            Assert.DoesNotContain("buttonSureRole", session.screen());
            session.waitFor("buttonSureRole");
            // a hero tapped a frame after another, before that one's effect is made again
            session.tap("hero_1");
            // One 0.1 tick separates the two taps, so the second arrives before the first hero's
            // effect is made.
            EngineHost.tick(0.1f);
            session.tap("hero_0");
            session.waitFor("buttonSureRole");
            session.tap("buttonSureRole");
            session.waitFor("playerName: Ned");
            session.tap("buttonHeroes");
            session.tap("checkButton");
            // The confirmed hero is hero_0, tapped last, and the hero list shows it.
            session.waitFor("labelName: Blade Captain");
        }
    }

    [Fact]
    public void returningPlayerGoesStraightToTheMainMap()
    {
        using (GameSession first = new GameSession())
        {
            first.newPlayer("gus", "Gus");
            using (GameSession second = new GameSession(first.server, first.dataPath))
            {
                second.enter("gus");
                second.waitFor("playerName: Gus");
                // A returning player skips the CG report (3052) and the character creation (3054).
                Assert.False(second.served("game <- 3052"));
                Assert.False(second.served("game <- 3054"));
            }
        }
    }

    [Fact]
    public void guideStepPushedAtLoginShowsItsCoverView()
    {
        using (GameSession session = new GameSession())
        {
            session.newPlayer("hal", "Hal");
            session.waitFor("view   10401(Clone)");
        }
    }

    [Fact]
    public void anEndedGuideStaysEndedAfterAReconnectAndTheBoardThenTheSignInOpenOnEntering()
    {
        using (GameSession first = new GameSession())
        {
            first.newPlayer("uma", "Uma");
            first.waitFor("view   10401(Clone)");
            // the player taps each cover; where a cover leaves the next to the screen it leads to, the roll to the army shows it
            Assert.True(first.runUntil(() =>
            {
                // A cover line ends with its two actions. If no cover is found, the main map's
                // army roll is tapped to bring the next step on screen.
                string cover = Array.Find(first.screen().Split('\n'), l => l.EndsWith("(Clone): NextStep, closeView"));
                // Substring drops the nine-character "  view   " prefix and keeps the name up to
                // the colon. For example, "  view   10401(Clone): NextStep, closeView" gives
                // "10401(Clone)".
                first.tap(cover == null ? "land_0" : cover.Substring(9, cover.IndexOf(':') - 9), cover == null ? "rollArrange" : "NextStep");
                return !GuideMananger.Instance.Enabled;
            }, 60));
            GameData.singleTon().closeConnection();
            first.waitFor("ReconnectionView", 40);
            first.tap("ReconnectionView(Clone)", "reconnect");
            // Reconnecting sends a new 3002 login, which the server accepts.
            Assert.True(first.runUntil(() => first.served("game <- 3002 codeState 1 (uma_secret)")));
            first.waitFor("playerName: Uma");
            first.runUntil(() => false, 1);
            // After a second, no guide cover has come back.
            Assert.DoesNotContain("(Clone): NextStep", first.screen());
            using (GameSession second = new GameSession(first.server, first.dataPath))
            {
                second.enter("uma");
                // The announce board opens first, and the sign-in list waits until the board is
                // closed.
                second.waitFor("view   View_AnnounceList(Clone)");
                Assert.DoesNotContain("View_SignInList", second.screen());
                second.tap("View_AnnounceList(Clone)", "closeView");
                second.waitFor("view   View_SignInList(Clone)");
                Assert.DoesNotContain("(Clone): NextStep", second.screen());
            }
        }
    }

    [Fact]
    public void aStageWinThatRaisesTheLevelShowsItOnTheWinBoardThenTheUpgradeTip()
    {
        using (GameSession session = new GameSession())
        {
            session.newPlayer("ivy", "Ivy");
            session.tap("level01", "chooseMe");
            session.waitFor("labelChapterName: Chapter 1");
            session.tap("View_StageList(Clone)", "fight");
            // The win leads to the upgrade tip, within 60.
            session.waitFor("view   UpgradeTipView", 60);
            string screen = session.screen();
            // the player's level on the board, then the hero's; the tip with the level's reward
            Assert.Contains("newLevelLabel: LV.2\n  label  oldLevelLabel: LV.1\n  label  prestigeLabel", screen);
            // The hero gained 70 exp, which took it from LV.1 to LV.2.
            Assert.Contains("expLabel: EXP + 70\n  label  oldLevelLabel: LV.1\n  label  newLevelLabel: LV.2", screen);
            Assert.Contains("level: LV.2", screen);
            Assert.Contains("sliver: 1000", screen);
            session.tap("UpgradeTipView(Clone)", "closeView");
            // Closing the tip shows the level's item reward.
            session.waitFor("labelItemName: Iron Helmet");
        }
    }

    [Fact]
    public void heartbeatFindsADroppedConnectionAndReconnectLogsInAgain()
    {
        using (GameSession session = new GameSession())
        {
            session.newPlayer("jon", "Jon");
            // A 3001 in the log shows that the heartbeat is running.
            Assert.True(session.runUntil(() => session.served("game <- 3001")), "no heartbeat");
            GameData.singleTon().closeConnection();
            session.waitFor("ReconnectionView", 40);
            // Clearing the log means the checks below see only the reconnect traffic, and the
            // whole log is printed if they fail.
            session.serverLog.Clear();
            session.tap("ReconnectionView(Clone)", "reconnect");
            Assert.True(session.runUntil(() => session.served("game <- 3002 codeState 1 (jon_secret)")), string.Join("\n", session.serverLog));
            Assert.True(session.served("game <- 3000 codeState 1 (jon_secret)"));
            session.waitFor("playerName: Jon");
        }
    }

    // the same account on another device
    class OtherDevice : SocketClassListener
    {
        /// <summary>
        /// The flag is volatile, so the write in finishConnection is visible to the polling in
        /// runUntil even when that write happens on another thread.
        /// </summary>
        public volatile bool connected;
        public void receiveJSON(string pJson) { }
        public void finishConnection() { connected = true; }
        public void failedConnection() { }
        public void timeOut() { }
    }

    [Fact]
    public void loggingInElsewhereKicksThePlayerBackToLogin()
    {
        using (GameSession session = new GameSession())
        {
            session.newPlayer("max", "Max");
            OtherDevice device = new OtherDevice();
            SocketClass other = new SocketClass(device);
            other.connect("127.0.0.1", session.server.socketPort);
            Assert.True(session.runUntil(() => device.connected));
            JSONObject login = new JSONObject();
            // The second socket logs in as the same user, which kicks the first session.
            login.AddField("cmd", CommandName.loginData);
            login.AddField("digitalId", GameData.singleTon().username);
            other.sendData(login);
            session.waitFor("errorLabel: This account has logged in elsewhere.");
            session.tap("ErrorView(Clone)", "closeView");
            // Closing the error returns the first session to server choice.
            session.waitFor("[scene ChooseServer]");
            other.close();
        }
    }

    [Fact]
    public void mainMapReportsTheRoleToTheSdk()
    {
        StringWriter log = new StringWriter();
        TextWriter old = Console.Error;
        // Standard error is captured so the SDK report can be read, and it is restored in finally
        // even when the test fails.
        Console.SetError(log);
        try
        {
            using (GameSession session = new GameSession())
            {
                session.newPlayer("kim", "Kim");
                session.runUntil(() => log.ToString().Contains("loginGameRole"), 5);
            }
        }
        finally
        {
            Console.SetError(old);
        }
        // The report carries the character's name.
        Assert.Contains("\"roleName\":\"Kim\"", log.ToString());
    }

    [Fact]
    public void androidBackExitsTheGame()
    {
        using (GameSession session = new GameSession())
        {
            session.newPlayer("lea", "Lea");
            // Escape goes into keysUp and is cleared after the wait, because the list is static
            // and would otherwise affect later tests.
            EngineHost.keysUp.Add(KeyCode.Escape);
            session.runUntil(() => EngineHost.quitRequested, 2);
            EngineHost.keysUp.Clear();
            Assert.True(EngineHost.quitRequested);
        }
    }
}
