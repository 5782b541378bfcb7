/*
 * Handles the login reply: it starts the heartbeat, stores the rebirth switch, loads the game's
 * prototype tables and then routes the player onward. Loading is an event-driven chain. The
 * version request leads to versionChecked, which calls requestNext for the first command, and
 * every prototype reply calls prototypeBack, which either requests the next command or finishes.
 * Exactly one request is in flight at a time, and prototypeNum is the only progress marker. When
 * the chain finishes, it saves the new version, unregisters its callbacks and goes to the Prolog
 * scene, the guide_info scene or the enter-game request, depending on the guide step.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoginDataHandler : BaseHandler
{
	/// <summary>
	/// Index of the next command to request; after each requestNext it equals the number of
	/// requests already sent.
	/// </summary>
	private int prototypeNum;
	/// <summary>
	/// True when the version reply's needUpdate is 1, which makes every prototype load from the
	/// server instead of local storage.
	/// </summary>
	private bool needUpdatePrototype;
	/// <summary>
	/// Command ids to load, in order, as given by the version reply.
	/// </summary>
	private List<int> prototypeCommands = new List<int>();

	public LoginDataHandler()
	{
	}

	public override void handleJson( int tCmd, string tJsonData )
	{
		GameData.singleTon().beginHeartBeat();//告诉服务器，心跳开始

		//判断复活开关状态
		ChickResLife(tJsonData);

		// Starts the chain at the first command; requestNext and prototypeBack both read this
		// counter.
		prototypeNum = 0;
		// Callbacks have to be in place before the version request goes out, so that its reply
		// reaches versionChecked.
		registerEvents();

		// The last completed version is kept in PlayerPrefs, with "0" used when none has been
		// saved; it is sent so the server can set needUpdate.
		long versionNumber = long.Parse(PlayerPrefs.GetString(PrototypeParser.prototypeVersionKey, "0"));
		PrototypeRequester.requestPrototypeVersionData( versionNumber );

		// The login event fires at once, while prototype loading goes on through the registered
		// callbacks.
		GameData.singleTon().callEvent(tCmd);
	}

	//复活开关状态的初始化
	private void ChickResLife(string _tJsonData)
	{
		JSONObject views = new JSONObject ();
		views.ParseJson (_tJsonData);
		// isopen is kept as the raw int in HeroRebirth, not converted to a bool.
		int isLife = views.getInt ("isopen");
		GameData.singleTon ().HeroRebirth = isLife;
		Debug.LogWarning ("HeroRebirth:"+ GameData.singleTon().HeroRebirth);
	}

	/// <summary>
	/// Runs once for each prototype reply. Because requestNext has already advanced prototypeNum,
	/// reaching the list count means the last command's reply has arrived.
	/// </summary>
	private void prototypeBack()
	{
		// Example with 3 commands: versionChecked sends index 0 (num becomes 1); the replies then
		// send index 1 (num 2) and index 2 (num 3); the third reply finds 3 >= 3 and finishes.
		if( prototypeNum >= prototypeCommands.Count )
		{
			unRegisterEvents();
			// The version is written only here, after every reply has come back, so a load that
			// stops partway leaves the old version stored.
			PlayerPrefs.SetString( PrototypeParser.prototypeVersionKey, GameData.singleTon().prototypeVersionData.prototypeVersion.ToString() );
			PlayerPrefs.Save();
			// Guide step decides the route: CG goes to Prolog, naming or role choice goes to
			// guide_info, and any other step sends the enter-game request behind a waiting
			// indicator.
			if( GuideMananger.Instance.IsCG() )
			{
				GameData.singleTon().isReLogin = false;
				GameData.singleTon().currentSceneMgr.loadScene( "Prolog" );
			}
			else if( GuideMananger.Instance.IsSetName() | GuideMananger.Instance.IsChooseRole())
			{
				GameData.singleTon().isReLogin = false;
				GameData.singleTon().currentSceneMgr.loadScene( "guide_info" );
			}
			else
			{
				PopViewManager.showWaiting(true);
				CommonDataRequester.requestComeInGame();
			}
		}
		else
		{
			requestNext();
		}
	}

	/// <summary>
	/// Runs on the version reply: copies the command list and update flag from
	/// prototypeVersionData, then requests the first command.
	/// </summary>
	private void versionChecked()
	{
		prototypeCommands =  GameData.singleTon().prototypeVersionData.prototypeCommands;
		needUpdatePrototype = GameData.singleTon().prototypeVersionData.needUpdate == 1;
		Debugger.print ("prototype need update!!!!!!!!!!?/??????? :: "+ needUpdatePrototype );
		requestNext();
	}

	private void requestNext()
	{
		// Each prototype is stored under prototypeKeyPrefix plus its command id, for example the
		// prefix followed by "12". An empty or missing value means that one is fetched from the
		// server even when needUpdate is false.
		string key = PrototypeParser.prototypeKeyPrefix + prototypeCommands[prototypeNum];
		if(needUpdatePrototype || string.IsNullOrEmpty(PlayerPrefs.GetString(key)) )
		{
			PrototypeRequester.requestPrototypeByCommand( prototypeCommands[prototypeNum] );
		}
		else
		{
			PrototypeRequester.requestPrototypeFromLocal( prototypeCommands[prototypeNum] );
		}

		// Incremented after sending, so prototypeBack compares the number of requests sent with
		// the list length.
		prototypeNum ++;
	}

	/// <summary>
	/// The version reply goes to versionChecked. All 25 prototype commands share prototypeBack,
	/// which counts replies without checking which command answered.
	/// </summary>
	private void registerEvents()
	{
		GameData.singleTon().registerEvent(CommandName.prototypeVersionData, new EventWithNoArgs(versionChecked));
		GameData.singleTon().registerEvent(CommandName.stagePrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().registerEvent(CommandName.heroPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().registerEvent(CommandName.equipmentPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().registerEvent(CommandName.skillPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().registerEvent(CommandName.relationshipPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().registerEvent(CommandName.expPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().registerEvent(CommandName.itemPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().registerEvent(CommandName.prestigePrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().registerEvent(CommandName.refineMaterialPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().registerEvent(CommandName.piecePrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().registerEvent(CommandName.treasurePrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().registerEvent(CommandName.artOfWarPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().registerEvent(CommandName.heroSoulPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().registerEvent(CommandName.enhanceConsumePrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().registerEvent(CommandName.consumedItemPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().registerEvent(CommandName.refineExpPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().registerEvent(CommandName.mantraPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().registerEvent(CommandName.breachValuePrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().registerEvent(CommandName.tipPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().registerEvent(CommandName.functionConditionPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().registerEvent(CommandName.vipPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().registerEvent(CommandName.gloryPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().registerEvent(CommandName.taskPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().registerEvent(CommandName.stateCodePrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().registerEvent(CommandName.cumulationLoginPrototype, new EventWithNoArgs(prototypeBack));
	}

	/// <summary>
	/// Mirrors registerEvents entry for entry, so a command added to one list needs the matching
	/// line in the other.
	/// </summary>
	private void unRegisterEvents()
	{
		GameData.singleTon().unregisterEvent(CommandName.prototypeVersionData, new EventWithNoArgs(versionChecked));
		GameData.singleTon().unregisterEvent(CommandName.stagePrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().unregisterEvent(CommandName.heroPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().unregisterEvent(CommandName.equipmentPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().unregisterEvent(CommandName.skillPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().unregisterEvent(CommandName.relationshipPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().unregisterEvent(CommandName.expPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().unregisterEvent(CommandName.itemPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().unregisterEvent(CommandName.prestigePrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().unregisterEvent(CommandName.refineMaterialPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().unregisterEvent(CommandName.piecePrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().unregisterEvent(CommandName.treasurePrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().unregisterEvent(CommandName.artOfWarPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().unregisterEvent(CommandName.heroSoulPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().unregisterEvent(CommandName.enhanceConsumePrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().unregisterEvent(CommandName.consumedItemPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().unregisterEvent(CommandName.refineExpPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().unregisterEvent(CommandName.mantraPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().unregisterEvent(CommandName.breachValuePrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().unregisterEvent(CommandName.tipPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().unregisterEvent(CommandName.functionConditionPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().unregisterEvent(CommandName.vipPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().unregisterEvent(CommandName.gloryPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().unregisterEvent(CommandName.taskPrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().unregisterEvent(CommandName.stateCodePrototype, new EventWithNoArgs(prototypeBack));
		GameData.singleTon().unregisterEvent(CommandName.cumulationLoginPrototype, new EventWithNoArgs(prototypeBack));
	}
}
