/*
 * Keeps the player's skill bag in GameData and finds skills by their unique skillIndex, also
 * looking at the skills carried by arranged heroes. Updates replace or append entries and then
 * call sort, which orders the bag by skill quality, then by level, and finally moves skills
 * flagged isNew to the front. hasNew and clearNewState read and reset that flag. Deletion removes
 * one bag entry and does not re-sort.
 */
using System.Collections.Generic;
public class PlayerSkillData
{
    public List<PlayerSkill> playerSkills;
	public PlayerSkillData ()
	{
	}

	/// <summary>
	/// 通过技能的唯一index获取技能数据
	/// 先从玩家技能列表查找，
	/// 如果找不到，在到英雄中查找
	/// </summary>
	/// <returns>The player skill data.</returns>
	/// <param name="pSkillIndex">P skill index.</param>
	public static PlayerSkill getPlayerSkillData(long pSkillIndex)
	{
		// The bag is searched first, so a skillIndex found both there and on a hero returns the
		// bag entry.
		foreach(PlayerSkill t in GameData.singleTon().playerSkillData.playerSkills)
		{
			if(t.skillIndex == pSkillIndex)
			{
				return t;
			}
		}
		foreach(ArrangeHero t in GameData.singleTon ().arrangeData.arrangeHeroes)
		{
			// A heroId of -1 marks an arrange slot whose skills are never searched.
			if(t.heroId != -1)
			{
				foreach(PlayerSkill k in t.skills)
				{
					if(k.skillIndex == pSkillIndex)
					{
						return k;
					}
				}
			}
		}
		// Returned when the index is in neither the bag nor on any arranged hero.
		return default(PlayerSkill);
	}


	/// <summary>
	/// 更新玩家技能列表
	/// </summary>
	/// <param name="pPlayerSkillData">P player skill data.</param>
	/// <param name="pPlayerSkill">P player skill.</param>
	public static void updatePlayerSkill(ref PlayerSkillData pPlayerSkillData, PlayerSkill pPlayerSkill)
	{
		bool isChanged = false;
		// Every entry with the same skillIndex is overwritten, not only the first one.
		for (int i = 0, j = pPlayerSkillData.playerSkills.Count; i < j; i++) {
			if (pPlayerSkillData.playerSkills [i].skillIndex == pPlayerSkill.skillIndex) {
				pPlayerSkillData.playerSkills [i] = pPlayerSkill;
				isChanged = true;
			}
		}
		// An unknown skill is added only when its level is not 0, and it is marked new so that
		// sort moves it to the front. An unknown skill at level 0 is dropped.
		if (!isChanged && pPlayerSkill.skillLevel != 0) {
			pPlayerSkill.isNew = true;
			pPlayerSkillData.playerSkills.Add (pPlayerSkill);
		}
        // sort reorders GameData's own skill list, not pPlayerSkillData, so the list passed in is
        // reordered only when it is that same object.
        PlayerSkillData.sort();
	}


	/// <summary>
	/// 通过索引更新技能等级
	/// 先到玩家技能列表中查询，
	/// 再到英雄身上查找，
	/// 如果找到，都刷新技能等级
	/// </summary>
	/// <param name="pSkillIndex">P skill index.</param>
	/// <param name="pLevel">P level.</param>
	public static void updataPlayerSkillLevel(long pSkillIndex, int pLevel)
	{
		// The level changes in both places a skill can be held, the bag and the arranged heroes,
		// so lookups agree wherever the skill sits.
		for (int i = 0, j = GameData.singleTon().playerSkillData.playerSkills.Count; i < j; i++) {
			if (GameData.singleTon().playerSkillData.playerSkills[i].skillIndex == pSkillIndex) {
				PlayerSkill tPlayerSkill = GameData.singleTon().playerSkillData.playerSkills [i];
				tPlayerSkill.skillLevel = pLevel;
				GameData.singleTon().playerSkillData.playerSkills [i] = tPlayerSkill;
			}
		}

		for(int i = 0 ; i < GameData.singleTon().arrangeData.arrangeHeroes.Count ; i++)
		{
			ArrangeHero t = GameData.singleTon ().arrangeData.arrangeHeroes [i];
            // Empty slots with heroId -1 are skipped, as in getPlayerSkillData.
            if(t.heroId == -1)
            {
                continue;
            }
			for(int j = 0 ; j < t.skills.Count ; j++)
			{
				if(t.skills[j].skillIndex == pSkillIndex)
				{
					PlayerSkill tPlayerSkill = t.skills [j];
					tPlayerSkill.skillLevel = pLevel;
					t.skills [j] = tPlayerSkill;
					// The hero entry is stored back into arrangeHeroes after the slot in its skill
					// list has been replaced.
					GameData.singleTon ().arrangeData.arrangeHeroes [i] = t;
				}
			}
		}
        // The list is re-sorted because level breaks ties between skills of the same quality.
        PlayerSkillData.sort();
	}

	/// <summary>
	/// 根据技能的唯一index删除玩家的技能
	/// </summary>
	/// <param name="pPlayerSkillData">P player skill data.</param>
	/// <param name="pIndex">P index.</param>
	public static void deletePlayerSkillOfIndex(ref PlayerSkillData pPlayerSkillData, long pIndex)
	{
		// Only the first match is removed. Hero skills and the list order are left as they are.
		for (int i = 0; i < pPlayerSkillData.playerSkills.Count; i++) {
			if (pPlayerSkillData.playerSkills [i].skillIndex == pIndex) {
				pPlayerSkillData.playerSkills.RemoveAt (i);
				break;
			}
		}
	}

	/// <summary>
	/// 背包中是否有新技能
	/// </summary>
	/// <returns><c>true</c>, if new was wased, <c>false</c> otherwise.</returns>
	public static bool hasNew()
	{
		foreach (PlayerSkill t in GameData.singleTon().playerSkillData.playerSkills) {
			if (t.isNew) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 重置新物品状态
	/// </summary>
	public static void clearNewState()
	{
		// Clearing the flag does not re-sort, so skills that were new stay at the front until the
		// next sort.
		for (int i = 0; i < GameData.singleTon().playerSkillData.playerSkills.Count; i++) {
			PlayerSkill t = GameData.singleTon ().playerSkillData.playerSkills [i];
			t.isNew = false;
			GameData.singleTon ().playerSkillData.playerSkills [i] = t;
		}
	}

	/// <summary>
	/// 重排玩家技能
	/// 先排序，如果Quality相同，那么就选等级高的排在前面
	/// 最后如果有新技能，就把新技能重新排到前面
	/// </summary>
	public static void sort()
	{
		List<PlayerSkill> tList = GameData.singleTon().playerSkillData.playerSkills;
		// This is a bubble sort by descending quality. Swaps happen only on strict inequality, so
		// equal entries keep their relative order.
		for (int i = 0; i < tList.Count; i++) {
			for (int j = 0; j < tList.Count - i - 1; j++) {
				// Each comparison looks up the quality of both skills in the skill prototype.
				int tQua1 = SkillPrototype.getSkillPrototype (GameData.singleTon ().skillPrototype, tList [j].skillID).quality;
				int tQua2 = SkillPrototype.getSkillPrototype (GameData.singleTon ().skillPrototype, tList [j+1].skillID).quality;
				if (tQua1 < tQua2) {
					PlayerSkill tItem = tList [j];
					tList [j] = tList [j + 1];
					tList [j + 1] = tItem;
				} else if (tQua1 == tQua2){
					// Within one quality, the higher skillLevel comes first. For example, quality
					// 4 level 2, quality 3 level 5 and quality 3 level 7 sort as the quality 4
					// skill, then level 7, then level 5.
					if (tList [j].skillLevel < tList [j + 1].skillLevel) {
						PlayerSkill tItem = tList [j];
						tList [j] = tList [j + 1];
						tList [j + 1] = tItem;
					}
				}
			}
		}
		// New skills are moved to the front and keep their sorted order among themselves. Each new
		// skill is inserted at tIndex, which grows by one per new skill, while the others are
		// appended. For example, sorted [X, Y(new), Z(new)] becomes [Y, Z, X].
		if (PlayerSkillData.hasNew()) {
			List<PlayerSkill> tTempList = new List<PlayerSkill> ();
			int tIndex = 0;
			foreach (PlayerSkill t in tList) {
				if (t.isNew) {
					tTempList.Insert (tIndex, t);
					tIndex++;
				} else {
					tTempList.Add (t);
				}
			}
			tList = tTempList;
		}
		// The list stored back is a new object when new skills were moved, so references taken to
		// the old list before the sort are not updated.
		GameData.singleTon ().playerSkillData.playerSkills = tList;
	}
}
