using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GameServerStandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One run of the program as the host starts it: the stand-in servers in-process on free ports, a data folder of its
// own, the first scene "ChooseServer"; taps and screens go through the host's own commands.
public class GameSession : IDisposable
{
    public Server server;
    public string dataPath;
    public readonly List<string> serverLog = new List<string>();
    bool ownsServer;

    // pServer and pDataPath: a returning player, against the same servers and with the same saved data;
    // pStart: the servers' start setting ("veteran": new accounts start well into the game)
    public GameSession(Server pServer = null, string pDataPath = null, string pStart = "")
    {
        EngineHost.reset();
        dataPath = pDataPath ?? Directory.CreateTempSubdirectory("game").FullName;
        EngineHost.persistentDataPath = dataPath;
        Server.log = pLine => { lock (serverLog) serverLog.Add(pLine); };
        ownsServer = pServer == null;
        if (ownsServer)
        {
            Settings settings = Settings.loadDefault();
            settings.httpPort = 0;
            settings.socketPort = 0;
            settings.start = pStart;
            pServer = Host.Program.start(settings);
        }
        server = pServer;
        EngineHost.sceneLoader = Host.Scenes.build;
        Application.LoadLevel("ChooseServer");
    }

    // the stand-in's player of a typed account (test-only setup and checks)
    public PlayerState player(string pAccount)
    {
        return server.getPlayer(pAccount + "_secret");
    }

    public void tap(string pName, string pMethod = null, string pArg = null)
    {
        Host.Program.tap(pName, pMethod, pArg);
    }

    public void drag(string pName, string pOnto)
    {
        Host.Program.drag(pName, pOnto);
    }

    public void type(string pName, string pText)
    {
        Host.Program.type(pName, pText);
    }

    public string screen()
    {
        return string.Join("\n", Host.Program.screen());
    }

    // Runs frames until the condition holds; false after pSeconds of real time.
    public bool runUntil(Func<bool> pCondition, double pSeconds = 20)
    {
        DateTime end = DateTime.Now.AddSeconds(pSeconds);
        while (DateTime.Now < end)
        {
            EngineHost.tick(1f / 45f);
            if (pCondition())
            {
                return true;
            }
            Thread.Sleep(1);
        }
        return false;
    }

    public void waitFor(string pText, double pSeconds = 20)
    {
        Assert.True(runUntil(() => screen().Contains(pText), pSeconds), "not shown: " + pText + "\n" + screen() + "\n" + string.Join("\n", serverLog));
    }

    // Closes the tips that follow a win board (level-up, new function, reward) until pText shows.
    public void closeTipsUntil(string pText, double pSeconds = 60)
    {
        Assert.True(runUntil(() =>
        {
            foreach (string tip in new[] { "UpgradeTipView(Clone)", "NewFunctionTipView(Clone)", "TipMultiItemView(Clone)" })
            {
                if (GameObject.Find(tip) != null)
                {
                    tap(tip, "closeView");
                }
            }
            return screen().Contains(pText);
        }, pSeconds), "not shown: " + pText + "\n" + screen());
    }

    public bool served(string pLogPart)
    {
        lock (serverLog)
        {
            return serverLog.Exists(pLine => pLine.Contains(pLogPart));
        }
    }

    // Sign in with a typed account: the server list shows.
    public void signIn(string pAccount)
    {
        waitFor("buttonLogin");
        // the login logic fills the input in ServerUI's Start, a frame after the view shows
        runUntil(() => false, 0.1);
        type("inputUser", pAccount);
        type("inputPassword", "secret");
        tap("buttonLogin");
        waitFor("server_2");
    }

    // ... and enter the open server, chosen first.
    public void enter(string pAccount)
    {
        signIn(pAccount);
        tap("buttonEnter");
    }

    // A new player's way to land_0: the prologue, a name, a role; pRole: the role's button. A veteran
    // (pStart "veteran") has them all and enters straight to the map.
    public void newPlayer(string pAccount, string pName, string pRole = "hero_1")
    {
        enter(pAccount);
        if (server.settings.start == "veteran")
        {
            waitFor("playerName: ");
            return;
        }
        prologue();
        // the roles to choose from come first (ChooseAvatar.Start)
        Assert.True(runUntil(() => GameData.singleTon().roles != null));
        type("inputName", pName);
        tap("buttonSureName");
        nameTaken();
        tap(pRole);
        waitFor("buttonSureRole");
        tap("buttonSureRole");
        waitFor("playerName: " + pName);
    }

    // The CG's lines tapped through, the prologue's skip to its third battle, played on to the naming.
    public void prologue()
    {
        Assert.True(runUntil(() =>
        {
            if (GameObject.Find("buttonNextLine") != null)
            {
                tap("buttonNextLine");
            }
            return GameObject.Find("buttonSkip") != null;
        }), screen());
        tap("buttonSkip");
        waitFor("buttonSureName");
    }

    // The name is taken when its input goes; then the heroes can be chosen.
    public void nameTaken()
    {
        Assert.True(runUntil(() => !screen().Contains("inputName")), screen());
    }

    public void Dispose()
    {
        // as GameData does when a newer one replaces it
        GameData.singleTon()?.closeConnection();
        GuideMananger.Instance.Clean();
        NdCP.Instance.CleanUp();
        EngineHost.reset();
        if (ownsServer)
        {
            server.stop();
        }
    }
}
