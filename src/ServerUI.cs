/*
 * The server chooser of the login screen. Start adds the LoginLogic of GameData's channel and calls
 * startLogin with this. The input part takes the typed account and password (login or register);
 * the server part lists the servers from the account server as buttons, keeps the chosen one and
 * enters it. A certified server's address goes to GameData and the connection is opened; once
 * connected, login 3000 is sent.
 */
using UnityEngine;
using System.Collections.Generic;

public class ServerUI : MonoBehaviour
{
    public HttpHandler httpHandler;
    public GameObject inputPart;
    public GameObject serverPart;
    public UIInput inputUser;
    public UIInput inputPassword;
    public UILabel labelServer;
    public UILabel labelQueue;
    public bool enableInput = true;
    /// <summary>
    /// Decides whether sureInput sends connectInside or connectOutside to the login logic; regid
    /// also passes it to the HTTP handler.
    /// </summary>
    public bool isInside = true;
    public bool isTest = false;

    /// <summary>
    /// The channel-specific login component added in Start; every login step goes through it.
    /// </summary>
    private LoginLogic loginLogic;
    /// <summary>
    /// Holds the labels made by showServerList in the same order as serverListData.gameServers, so
    /// a button's position is its server's index.
    /// </summary>
    private List<GameObject> serverButtons = new List<GameObject>();

    // Channels without their own flow use LoginLogicForSelf.
    private static Dictionary<GameChannel, System.Type> loginLogics = new Dictionary<GameChannel, System.Type>()
    {
        { GameChannel.AppStore, typeof(LoginLogicForAppStore) },
        { GameChannel.Ios91, typeof(LoginLogicFor91) },
        { GameChannel.Android91, typeof(LoginLogicFor91) },
        { GameChannel.Tongbutui, typeof(LoginLogicForTB) },
        { GameChannel.PP, typeof(LoginLogicForPP) },
        { GameChannel.Kuaiyong, typeof(LoginLogicForKuaiYong) },
        { GameChannel.AndroidAnySDK, typeof(LoginLogicForAnySDK) },
        { GameChannel.AndroidUC, typeof(LoginLogicForUC) },
        { GameChannel.Android49U, typeof(LoginLogicFor49U) },
        { GameChannel.Android360, typeof(LoginLogicFor360) },
        { GameChannel.AndroidMM, typeof(LoginLogicForMM) },
        { GameChannel.AndroidDUOKU, typeof(LoginLogicForDUOKU) },
        { GameChannel.AndroidDANGLE, typeof(LoginLogicForDANGLE) },
        { GameChannel.AndroidANZHI, typeof(LoginLogicForANZHI) },
        { GameChannel.AndroidOppo, typeof(LoginLogicForOPPO) },
        { GameChannel.AndroidMOGO, typeof(LoginLogicForMoGoo) },
        { GameChannel.AndroidBBG, typeof(LoginLogicForBBG) },
        { GameChannel.AndroidGfan, typeof(LoginLogicForGfan) },
        { GameChannel.Android37wan, typeof(LoginLogicFor37wan) },
        { GameChannel.Android7725, typeof(LoginLogicFor7725) },
        { GameChannel.AndroidHW, typeof(LoginLogicForHW) },
        { GameChannel.GinLi, typeof(LoginLogicForJL) },
        { GameChannel.PPS, typeof(LoginLogicForPPS) },
        { GameChannel.Umi, typeof(LoginLogicForUmi) },
        { GameChannel.HTC, typeof(LoginLogicForHTC) },
    };

    /// <summary>
    /// Clears the typed account in GameData, subscribes to the connection and HTTP events, then
    /// adds the login logic for the channel. Getuserdata runs before startLogin, and the saved
    /// account is copied into the inputs only after startLogin.
    /// </summary>
    void Start()
    {
        GameData gameData = GameData.singleTon();
        gameData._inputusername = string.Empty;
        gameData._inputpassword = string.Empty;
        gameData._logintype = "login";
        gameData.finishConnectionEvent += connectionFinished;
        httpHandler.listEvent += showServerList;
        httpHandler.certificationEvent += certificationBack;

        // A channel missing from the table falls back to LoginLogicForSelf; AddComponent(Type)
        // then creates that component on this object.
        System.Type logicType = typeof(LoginLogicForSelf);
        if (loginLogics.ContainsKey(gameData.gameChannel))
        {
            logicType = loginLogics[gameData.gameChannel];
        }
        loginLogic = (LoginLogic)gameObject.AddComponent(logicType);
        bool hasUserData = loginLogic.Getuserdata();
        loginLogic.startLogin(this);
        if (hasUserData)
        {
            inputUser.text = gameData._inputusername;
            inputPassword.text = gameData._inputpassword;
        }
    }

    void OnDestroy()
    {
        // The GameData subscription is dropped so that a destroyed chooser is not called when a
        // later connection finishes. The null check covers the case where GameData is already
        // gone.
        if (GameData.singleTon() != null)
        {
            GameData.singleTon().finishConnectionEvent -= connectionFinished;
        }
    }

    #region Input Part
    void readInput()
    {
        // Account and password are trimmed, so surrounding spaces never reach the login logic.
        GameData.singleTon()._inputusername = inputUser.text.Trim();
        GameData.singleTon()._inputpassword = inputPassword.text.Trim();
    }

    // Logs in with the typed account; the channel's flow goes on to the server list.
    void sureInput()
    {
        readInput();
        GameData.singleTon()._logintype = "login";
        loginLogic.Saveuserdata();
        // Because of DontRequireReceiver, a logic without the named method does nothing and raises
        // no error.
        loginLogic.SendMessage(isInside ? "connectInside" : "connectOutside", SendMessageOptions.DontRequireReceiver);
    }

    // Registers the typed account and password, then lists the servers for it.
    void regid()
    {
        // Unlike sureInput, this switches straight to the server part and asks for the list
        // itself; the list request uses GameData.username.
        readInput();
        GameData.singleTon()._logintype = "regid";
        loginLogic.Regid();
        loginLogic.Saveuserdata();
        inputPart.SetActive(false);
        serverPart.SetActive(true);
        httpHandler.initURLsFromSelf(isInside, isTest);
        httpHandler.requestList(GameData.singleTon().username);
    }
    #endregion

    #region Server Part
    /// <summary>
    /// Rebuilds the buttons from scratch on each list answer. Through NGUI's UIButtonMessage, each
    /// button calls chooseServer on this object with the button's GameObject as the argument.
    /// </summary>
    void showServerList()
    {
        foreach (GameObject button in serverButtons)
        {
            Destroy(button);
        }
        serverButtons.Clear();
        List<GameServer> servers = GameData.singleTon().serverListData.gameServers;
        for (int i = 0; i < servers.Count; i++)
        {
            GameObject button = new GameObject("server_" + servers[i].serverID);
            button.transform.parent = serverPart.transform;
            button.AddComponent<UILabel>().text = servers[i].servername;
            UIButtonMessage message = button.AddComponent<UIButtonMessage>();
            message.target = gameObject;
            message.functionName = "chooseServer";
            serverButtons.Add(button);
        }
        // The first server is chosen at once, so labelServer and GameData.serverID are set even if
        // the player taps nothing. An empty list leaves the earlier choice in place.
        if (servers.Count > 0)
        {
            chooseServer(serverButtons[0]);
        }
    }

    void chooseServer(GameObject pButton)
    {
        // The button's position in serverButtons is used as its index into gameServers.
        GameServer server = GameData.singleTon().serverListData.gameServers[serverButtons.IndexOf(pButton)];
        GameData.singleTon().serverID = server.serverID;
        GameData.singleTon().serverName = server.servername;
        labelServer.text = server.servername;
    }

    void enterGame()
    {
        // With no list loaded, or a chosen server whose serverID is -1 or that is not accessible,
        // the login logic is told the server is not OK.
        if (GameData.singleTon().serverListData == null)
        {
            loginLogic.startEnterWithServerNotOK();
            return;
        }
        GameServer server = ServerListData.getGamServerByID(GameData.singleTon().serverID);
        if (server.serverID != -1 && server.accessible)
        {
            loginLogic.startEnterWithServerOK();
        }
        else
        {
            loginLogic.startEnterWithServerNotOK();
        }
    }

    void certificationBack(int pCodeState)
    {
        ServerCertificationData data = GameData.singleTon().serverCertificationData;
        // HttpHandler forwards only codeState 1 and 2 here. A code of 2 means the player is
        // queued: the place is shown and certification is requested again after
        // nextRequestSeconds, but never sooner than 1 second, so 0 gives 1. Any other code stores
        // the address and opens the connection.
        if (pCodeState == 2)
        {
            // In the queue: show the place and ask again when the server says.
            PopViewManager.showWaiting(false);
            // For example, place 3 of 20 with waitSeconds 45 shows "3/20 45s".
            labelQueue.text = data.position + "/" + data.queueLength + " " + data.waitSeconds + "s";
            Invoke("requestAgain", Mathf.Max(1, data.nextRequestSeconds));
            return;
        }
        labelQueue.text = string.Empty;
        GameData.singleTon().ipAdd = data.ipAdress;
        GameData.singleTon().port = data.port;
        GameData.singleTon().connectNetwork();
    }

    void requestAgain()
    {
        // Called by the Invoke in certificationBack; the login logic sends the next certification
        // request.
        loginLogic.requestCertification();
    }

    void connectionFinished()
    {
        // A relogin sends 3000 from GameData itself.
        if (!GameData.singleTon().isReLogin)
        {
            CommonDataRequester.requestLoginData();
        }
    }
    #endregion
}
