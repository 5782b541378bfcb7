/*
 * Groups a chapter's id, name and description with two separate Stage lists, stages and stages_2,
 * which are null until assigned.
 */
using System.Collections.Generic;
/// <summary>
/// 章节
/// </summary>
public struct Chapter {
	/// <summary>
	/// 章节id
	/// </summary>
	public int chapterID;
	
	/// <summary>
	/// 章节名称
	/// </summary>
	public string chapterName;
	
	/// <summary>
	/// 章节的描述
	/// </summary>
	public string chapterDescription;
	
	public List<Stage> stages;
	
	public List<Stage> stages_2;
};
