/*
 * Answers questions about stages from GameData's stage prototype and chapter and stage indexes,
 * switching on PrototypeParser.isJingYing. When that flag is set, the current-stage getters and
 * getStageByID use each chapter's stages_2 list and curStage_JingYing. Otherwise they use stages
 * and curStage.
 */
using System.Collections.Generic;

public class StagePrototype
{
	public List<Chapter> chapters;
	public Stage mStage;
	
	public static int getCurStageId()
	{
		if(PrototypeParser.isJingYing)
		{
			int _curChapterIdx = GameData.singleTon().curChapter;
			int _curStageIdx = GameData.singleTon().curStage_JingYing;
			
			// curChapter and the stage index must both be in range, or the List indexer throws.
			return GameData.singleTon().stagePrototype.chapters[_curChapterIdx].stages_2[_curStageIdx].stageID;
		}
		else
		{
			int _curChapterIdx = GameData.singleTon().curChapter;
			int _curStageIdx = GameData.singleTon().curStage;
			
			return GameData.singleTon().stagePrototype.chapters[_curChapterIdx].stages[_curStageIdx].stageID;
		}
	}
	
	public static int getLastStageId()
	{
		if(PrototypeParser.isJingYing)
		{
			int _curChapterIdx = GameData.singleTon().curChapter;
			// The last stage is at Count - 1: with 8 stages in the current chapter's stages list,
			// that is index 7. An empty list gives -1 and throws.
			int _lastStageIdx = GameData.singleTon().stagePrototype.chapters[_curChapterIdx].stages.Count;
			
			return GameData.singleTon().stagePrototype.chapters[_curChapterIdx].stages[(_lastStageIdx - 1)].stageID;
		}
		else
		{
			int _curChapterIdx = GameData.singleTon().curChapter;
			int _lastStageIdx = GameData.singleTon().stagePrototype.chapters[_curChapterIdx].stages.Count;
			
			return GameData.singleTon().stagePrototype.chapters[_curChapterIdx].stages[(_lastStageIdx - 1)].stageID;
		}
	}
	
	/// <summary>
	/// Chapters and their stages are searched in order, and the first stage with the ID wins. No
	/// match gives a new default Stage.
	/// </summary>
	public static Stage getStageByID(int pStageID)
	{
		if(PrototypeParser.isJingYing)
		{
			foreach(Chapter _chapter in GameData.singleTon().stagePrototype.chapters)
			{
				foreach(Stage stage in _chapter.stages_2)
				{
					if(stage.stageID == pStageID)
					{
						return stage;
					}
				}
			}
		}
		else
		{
			foreach(Chapter _chapter in GameData.singleTon().stagePrototype.chapters)
			{
				foreach(Stage stage in _chapter.stages)
				{
					if(stage.stageID == pStageID)
					{
						return stage;
					}
				}
			}
		}
		
		return new Stage();
	}
	
	public static string getCurStageName()
	{
		if(PrototypeParser.isJingYing)
		{
			int _curChapterIdx = GameData.singleTon().curChapter;
			int _curStageIdx = GameData.singleTon().curStage_JingYing;
			
			return GameData.singleTon().stagePrototype.chapters[_curChapterIdx].stages_2[_curStageIdx].sceneName;
		}
		else
		{
			int _curChapterIdx = GameData.singleTon().curChapter;
			int _curStageIdx = GameData.singleTon().curStage;
			
			return GameData.singleTon().stagePrototype.chapters[_curChapterIdx].stages[_curStageIdx].sceneName;
		}
	}
	
	public static Chapter getChapterByIndex(int pIndex)
	{
		// Only the upper bound is checked, so a negative index reaches the indexer and throws.
		if(pIndex >= GameData.singleTon().stagePrototype.chapters.Count)
		{
			return new Chapter();
		}
		
		return GameData.singleTon().stagePrototype.chapters[pIndex];
	}
}
