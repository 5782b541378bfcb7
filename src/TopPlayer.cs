/*
 * One ranked player's summary, holding a name, levels, morale and a list of TopPlayerHero entries.
 */
using System.Collections.Generic;
/// <summary>
/// 排行玩家。
/// </summary>
public struct TopPlayer {
	
	public string nickname;
	
	public int fameLevel;

	public int morale;
	
	public int VIPLevel;
	
	public List<TopPlayerHero> heros;
};
