/*
 * Answers progress questions about stages and chapters from the player's stage records and the
 * stage prototype, and moves the current chapter and stage forward. PrototypeParser.isJingYing
 * selects which stage list of a chapter is used (stages_2 or stages) and which cursor
 * (curStage_JingYing or curStage); curChapter is shared by both modes. A record for a stage ID
 * means the stage has been taken, and a starLevel above 0 means it has been passed. getNextStageID
 * computes the same step that toNextStage applies to GameData, without changing anything.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 玩家关卡信息的集合
/// </summary>
public class PlayerStageData
{
	/// <summary>
	/// Records are matched to stages by stageID; updatePlayerStage replaces matching records before
	/// it appends a new one.
	/// </summary>
	public List<PlayerStage> playerStages;
	public PlayerStageData ()
	{
	}

	/// <summary>
	/// 根据ID得到玩家指定关卡信息
	/// 如果没在列表中找到那么返回一个默认
	/// </summary>
	/// <returns>The player stage data.</returns>
	/// <param name="pStageID">P stage I.</param>
	public static PlayerStage getPlayerStageData(int pStageID)
	{
		foreach (PlayerStage t in GameData.singleTon().playerStageData.playerStages) {
			if (t.stageID == pStageID) {
				return t;
			}
		}
		// A stage the player has never played returns the default PlayerStage.
		return default(PlayerStage);
	}

	/// <summary>
	/// 刷新玩家的关卡数据列表
	/// </summary>
	/// <param name="pPlayerStageData">P player stage data.</param>
	/// <param name="pPlayerStage">P player stage.</param>
	public static void updatePlayerStage(ref PlayerStageData pPlayerStageData, PlayerStage pPlayerStage)
	{
		bool isChanged = false;
		// Every record with the same stageID is replaced. A stage without a record is appended at
		// the end, and the list is not re-sorted.
		for (int i = 0, j = pPlayerStageData.playerStages.Count; i < j; i++) {
			if (pPlayerStageData.playerStages [i].stageID == pPlayerStage.stageID) {
				pPlayerStageData.playerStages [i] = pPlayerStage;
				isChanged = true;
			}
		}
		if (!isChanged) {
            pPlayerStageData.playerStages.Add (pPlayerStage);
		}
	}

    /// <summary>
    /// 根据章节数，得到当前本章节得到的总星数
    /// </summary>
    /// <returns>The current stars of chapter index.</returns>
    /// <param name="pChapterIndex">P chapter index.</param>
	public static int getCurrentStarsOfChapterIndex(int pChapterIndex)
	{
		int tCount = 0;
		// The mode flag picks which of the chapter's two stage lists is summed.
		if (PrototypeParser.isJingYing) {
			foreach (Stage t in GameData.singleTon ().stagePrototype.chapters [pChapterIndex].stages_2) {
				// Stars are added for every record whose stageID is in the chapter. For example,
				// records with 3, 2 and 0 stars for three of its stages give 5.
				foreach (PlayerStage k in GameData.singleTon().playerStageData.playerStages) {
					if (t.stageID == k.stageID) {
						tCount += k.starLevel;
					}
				}
			}
		} else {
			foreach (Stage t in GameData.singleTon ().stagePrototype.chapters [pChapterIndex].stages) {
				foreach (PlayerStage k in GameData.singleTon().playerStageData.playerStages) {
					if (t.stageID == k.stageID) {
						tCount += k.starLevel;
					}
				}
			}
		}
		return tCount;
	}


	/// <summary>
	/// 得到指定chapterIndexz章节可以获得的总星数
	/// </summary>
	/// <returns>The total stars of chapter index.</returns>
	/// <param name="pChapterIndex">P chapter index.</param>
	public static int getTotalStarsOfChapterIndex(int pChapterIndex)
	{
        if (PrototypeParser.isJingYing)
        {
            // Every stage counts as 3 stars, so a chapter with 10 stages in the chosen list gives
            // 30.
            return  GameData.singleTon().stagePrototype.chapters[pChapterIndex].stages_2.Count*3 ;
        }
        return GameData.singleTon().stagePrototype.chapters[pChapterIndex].stages.Count * 3;
	}

	/// <summary>
	/// 判断关卡是否完全满星
	/// </summary>
	/// <returns><c>true</c>, if stage was fulled, <c>false</c> otherwise.</returns>
	/// <param name="pStageID">P stage I.</param>
	public static bool isStageFull(int pStageID)
	{
        foreach (PlayerStage t in GameData.singleTon().playerStageData.playerStages)
		{
			Stage k = StagePrototype.getStageByID (pStageID);
			// Full here means the record's chanllengeCount has reached the stage's
			// maxChallengeCount. A stage with no record is never full.
			if (pStageID == t.stageID && t.chanllengeCount >= k.maxChallengeCount) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 判断一个关卡是否已经通过了
	/// </summary>
	/// <returns><c>true</c>, if stage was passed, <c>false</c> otherwise.</returns>
	/// <param name="pStageID">P stage I.</param>
	public static bool isStagePassed(int pStageID)
	{
		foreach(PlayerStage t in GameData.singleTon().playerStageData.playerStages)
		{
            // Passing needs at least one star, whereas isStageTaken only needs a record.
            if ((pStageID == t.stageID) && t.starLevel > 0)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 根据章节索引和关卡索引判断该关卡是否是本章节的boss关
	/// </summary>
	/// <returns><c>true</c>, if boss stage was boseed, <c>false</c> otherwise.</returns>
	/// <param name="pChapterIndex">P chapter index.</param>
	/// <param name="pStageIndex">P stage index.</param>
	public static bool isBossStage(int pChapterIndex, int pStageIndex)
	{
		if (PrototypeParser.isJingYing) {
			int t = GameData.singleTon ().stagePrototype.chapters [pChapterIndex].stages_2.Count;
			// The boss stage is the last position in the chapter's list. With 8 stages only index
			// 7 is the boss. pStageIndex is a position, not a stageID.
			return pStageIndex == t - 1;
		}
		int k = GameData.singleTon ().stagePrototype.chapters [pChapterIndex].stages.Count;
		return pStageIndex == k - 1;
	}

	/// <summary>
	/// 得到玩家玩到了那一章节 
	/// </summary>
	/// <returns>The last chapter index.</returns>
	public static int getLastChapterIndex()
	{
		int tIndex = -1;
        // Chapters are walked from 0, and the walk stops at the first chapter that is not taken,
        // so tIndex is the last of an unbroken run. If chapters 0 and 1 are taken and 2 is not,
        // the result is 1 even if chapter 3 is taken.
        for (int i = 0; i < GameData.singleTon().stagePrototype.chapters.Count; i++)
		{
            if(isChapterTaken(i))
            {
                tIndex = i;
            }
            else
            {
                break;
            }
		}
		if (tIndex == -1) {
			// When chapter 0 is not taken, the stored curChapter is returned instead.
			return GameData.singleTon().curChapter;
		} else {
			return tIndex;
		}
	}

	/// <summary>
	/// 获取玩家到那一关
	/// </summary>
	/// <returns>The last stage index.</returns>
	public static int getLastStageIndex()
	{
		int tIndex = -1;
        bool flag = false;
        List<Stage> TmpStage = new List<Stage> ();
        if (PrototypeParser.isJingYing)
        {
            // The stages come from the chapter that getLastChapterIndex reports, in the list the
            // mode flag selects.
            TmpStage = GameData.singleTon ().stagePrototype.chapters [PlayerStageData.getLastChapterIndex ()].stages_2;
            
        } else
        {
            TmpStage = GameData.singleTon ().stagePrototype.chapters [PlayerStageData.getLastChapterIndex ()].stages;
        }
        // The same unbroken-run rule applies here: the result is the index of the last stage
        // before the first one that is not taken.
        for (int i = 0 ; i < TmpStage.Count ; i++)
		{
            flag = false;
            flag = PlayerStageData.isStageTaken(TmpStage[i].stageID);
            if (flag)
            {
                tIndex = i;
            }
            else
            {
                break;
            }
		}
		if (tIndex == -1) {
            if (PrototypeParser.isJingYing)
            {
                // When no stage in that chapter is taken, the cursor of the active mode is
                // returned.
                return GameData.singleTon().curStage_JingYing;
            }
            else
            {
                return GameData.singleTon().curStage;
            }
		} else {
			return tIndex;
		}
	}

	/// <summary>
	/// 获取下一个stageID
	/// </summary>
	/// <returns>The next stage I.</returns>
	public static int getNextStageID()
	{
		int mChapter = GameData.singleTon().curChapter;
		int mStage;
		if (PrototypeParser.isJingYing)
		{
			mStage = GameData.singleTon().curStage_JingYing;
		}
		else
		{
			mStage = GameData.singleTon().curStage;
		}
		List<Stage> tStages = new List<Stage> ();
        if (PrototypeParser.isJingYing)
        {
            tStages = GameData.singleTon().stagePrototype.chapters[mChapter].stages_2;
        } 
        else
        {
            tStages = GameData.singleTon().stagePrototype.chapters[mChapter].stages;
        }
        // Steps one stage forward inside the chapter, or to stage 0 of the next chapter when the
        // cursor is on the chapter's last stage. For example, with 5 stages, cursor 4 and a later
        // chapter present, the result is the next chapter at stage 0.
        if(mStage + 1 < tStages.Count)
        {
            mStage++;
        } else if(mChapter + 1 < GameData.singleTon().stagePrototype.chapters.Count)
        {
            mChapter ++;
            mStage = 0;
        }
        // On the last stage of the last chapter neither branch runs, so the current stage's own ID
        // is returned.
        if (PrototypeParser.isJingYing)
        {
            return GameData.singleTon().stagePrototype.chapters[mChapter].stages_2[mStage].stageID;
        }
        return GameData.singleTon().stagePrototype.chapters[mChapter].stages[mStage].stageID;
	}

	/// <summary>
	/// 前往下一关
	/// 通过下一关的ID
	/// 刷新当前Chapter和Stage
	/// </summary>
    public static void toNextStage()
    {
        List<Stage> tStages = new List<Stage>();
        if (PrototypeParser.isJingYing)
        {
            tStages = GameData.singleTon().stagePrototype.chapters[GameData.singleTon().curChapter].stages_2;
        }
        else
        {
            tStages = GameData.singleTon().stagePrototype.chapters[GameData.singleTon().curChapter].stages;
        }
        // Does the same step as getNextStageID but writes the new position to GameData. Only the
        // cursor of the active mode moves, while curChapter is shared by both modes.
        if (PrototypeParser.isJingYing)
        {
            if (GameData.singleTon().curStage_JingYing + 1 < tStages.Count)
            {
                GameData.singleTon().curStage_JingYing++;
            }
            else if (GameData.singleTon().curChapter + 1 < GameData.singleTon().stagePrototype.chapters.Count)
            {
                GameData.singleTon().curChapter++;
                GameData.singleTon().curStage_JingYing = 0;
            }
        }
        else
        {
            // On the last stage of the last chapter neither branch runs, and the position stays
            // where it is.
            if (GameData.singleTon().curStage + 1 < tStages.Count)
            {
                GameData.singleTon().curStage++;
            }
            else if (GameData.singleTon().curChapter + 1 < GameData.singleTon().stagePrototype.chapters.Count)
            {
                GameData.singleTon().curChapter++;
                GameData.singleTon().curStage = 0;
            }
        }
    }
    

    /// <summary>
    /// 获取指定章节的通过情况
    /// </summary>
    /// <param name="pIndex">P index.</param>
    public static bool isChapterTaken(int pIndex)
    {
		Chapter c = StagePrototype.getChapterByIndex(pIndex);
		// A chapter counts as taken once the first stage of its stages list has a record. A
		// chapter whose list is null or empty is never taken.
		if (c.stages != null)
		{
			if (c.stages.Count > 0) {
				return PlayerStageData.isStageTaken(c.stages[0].stageID);
			}
		}
		return false;
    }

    /// <summary>
    /// 获取指定关卡的通关情况
    /// </summary>
    /// <param name="pStageID">P stage I.</param>
    public static bool isStageTaken(int pStageID)
    {
            // Any record for the ID counts, even one with zero stars.
            foreach (PlayerStage t in GameData.singleTon().playerStageData.playerStages)
            {
                if (pStageID == t.stageID)
                {
                    return true;
                }
            }

            return false;
    }
}
