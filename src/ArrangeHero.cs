/*
 * Describes one placed hero with its order, level, power, final attributes and lists of equipment
 * and skills; copying the struct shares those lists.
 */
using System.Collections.Generic;

/// <summary>
/// 排布的英雄
/// </summary>
public struct ArrangeHero
{
	
	public long arrangeID;
	
	public int heroId;
	
	public int order;
	
	public int level;
	
	public int exp;
	
	public int power;
	
	public List<PlayerEquipment> equipments;
	
	public List<PlayerSkill> 	 skills;
	
	public int[] relationIDs;
	
	public HeroAttribute finalAttribute;
};
