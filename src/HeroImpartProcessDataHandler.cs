/*
 * Parses the impart-process reply and copies its new attributes, level and potential onto the
 * target hero. It writes that hero back with updatePlayerHero and then removes the source hero
 * from playerHeroData. The event fires last, after both changes to the shared hero data.
 */
using UnityEngine;

public class HeroImpartProcessDataHandler : BaseHandler
{
	public HeroImpartProcessDataHandler()
	{
	}

	public override void handleJson( int tCmd, string tJsonData )
	{
		JSONObject jsonObject = new JSONObject();
		jsonObject.ParseJson(tJsonData);
		GameData.singleTon().heroImpartProcessData = HeroDataParser.parseHeroImpartProcessData(jsonObject);
		// Fetches the target hero by targetHeroID from the shared hero data; the fields set below
		// are written to this object before it is passed to updatePlayerHero.
		PlayerHero tmp = PlayerHeroData.getPlayerHeroData(GameData.singleTon().playerHeroData,GameData.singleTon().heroImpartProcessData.targetHeroID);
		tmp.baseAttribute.ap =GameData.singleTon().heroImpartProcessData.newAttribute.ap;
		tmp.baseAttribute.dp = GameData.singleTon().heroImpartProcessData.newAttribute.dp;
		tmp.baseAttribute.hp =GameData.singleTon().heroImpartProcessData.newAttribute.hp;
		tmp.baseAttribute.mp =GameData.singleTon().heroImpartProcessData.newAttribute.mp;
		tmp.heroLevel = GameData.singleTon().heroImpartProcessData.newAttribute.level;
		// The reply's availablePotential becomes the hero's potential.
		tmp.potential = GameData.singleTon().heroImpartProcessData.newAttribute.availablePotential;
		PlayerHeroData.updatePlayerHero(ref GameData.singleTon().playerHeroData,tmp);
		// Only after the target has been updated is the source hero, identified by sourceHeroID,
		// deleted.
		PlayerHeroData.deletePlayerHeroOfID(ref GameData.singleTon().playerHeroData, GameData.singleTon().heroImpartProcessData.sourceHeroID);
		GameData.singleTon().callEvent(tCmd);
	}
}
