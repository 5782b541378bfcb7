/*
 * A snapshot of one ranked hero: its stats, power and lists of skills, equipment and active
 * relation IDs, the IDs held as longs.
 */
using System.Collections.Generic;
/// <summary>
/// 排行玩家的武将。
/// </summary>
public struct TopPlayerHero {
	
	public int heroID;
	
	public int level;
	
	public int order;
	
	public HeroAttribute attribute;
	
	public int power;
	
	public List<TopPlayerSKill> skills;
	
	public List<TopPlayerEquipment> equipments;
	
	public List<long> activeRelationIDs;
};
