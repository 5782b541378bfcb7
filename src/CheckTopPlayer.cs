/*
 * Fills the inspected top player's header with name, level, VIP level and the icon of that
 * player's first hero, and sets the pop-up root for this scene. returnToArena loads the
 * fight-through scene when GameData.isFightingThrough is set, and the land scene otherwise.
 */
using UnityEngine;

public class CheckTopPlayer : MonoBehaviour {
	
	public GameObject root;
	public UISprite playerIcon;
	public UILabel playerName;
	public UILabel playerLevel;
	public UILabel playerVIP;
	
	private void Start() {
		PopViewManager.uiRoot=root;
		playerName.text=GameData.singleTon().checkPlayerData.topPlayer.nickname;
		playerLevel.text="LV."+GameData.singleTon().checkPlayerData.topPlayer.fameLevel;
		playerVIP.text="VIP "+GameData.singleTon().checkPlayerData.topPlayer.VIPLevel;
		int heroID=GameData.singleTon().checkPlayerData.topPlayer.heros[0].heroID;
		playerIcon.atlas=ResourceLoader.loadAtlasByItemType(ItemType.hero);
		playerIcon.spriteName=HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype,heroID).imageName;
	}
	
	private void returnToArena() {
		if(GameData.singleTon().isFightingThrough) {
			GameData.singleTon().currentSceneMgr.loadScene("FightThroughScene");
		} else {
			GameData.singleTon().currentSceneMgr.loadScene("land_0");
		}
		
	}
}
