/*
 * Holds task prototypes in two lists and serves lookups from GameData's copy, choosing the list by
 * PrototypeParser.isJingYing. The star-task and stage-task getters filter by show type and build a
 * list ascending by taskCondition through insertion. getDataTask sorts by taskType and then
 * taskCondition, groups tasks by type and returns one task per group.
 */
using System.Collections.Generic;

public class TaskPrototype {
	public List<TaskData> tasks;
	
	// 精英副本登陆专属任务
	public List<TaskData> tasks_JingYing;
	
	/// <summary>
	/// Returns the first task with the ID from the active list, or a new default TaskData when none
	/// matches.
	/// </summary>
	public static TaskData getTaskByID(int pTaskID)
	{
		if(PrototypeParser.isJingYing)
		{
			foreach(TaskData _task in GameData.singleTon().taskPrototype.tasks_JingYing)
			{
				if(_task.taskID == pTaskID)
				{
					return _task;
				}
			}
		}
		else
		{
			foreach(TaskData _task in GameData.singleTon().taskPrototype.tasks)
			{
				if(_task.taskID == pTaskID)
				{
					return _task;
				}
			}
		}
		
		return new TaskData();
	}
	
	// 获取指定章节的星级任务
	public static List<TaskData> getStarTaskOfChapter(int pChapterID)
	{
		List<TaskData> _tasks = new List<TaskData>();
		
		// Both branches are identical apart from the source list.
		if(PrototypeParser.isJingYing)
		{
			foreach(TaskData task in GameData.singleTon().taskPrototype.tasks_JingYing)
			{
				if(task.showType == TaskShowType.starTask && task.refChapterID == pChapterID)
				{
					// The task goes before the first listed task whose condition is not smaller.
					// Conditions arriving as 3, 1, 3 give [3], then [1,3], then [1,3,3] with the
					// newer 3 first.
					int _idx = 0;
					for(int i=0; i<_tasks.Count; i++)
					{
						if(task.taskCondition > _tasks[i].taskCondition)
						{
							_idx = i+1;					
						}
						else
						{
							break;
						}
					}
					
					_tasks.Insert(_idx, task);
				}
			}
		}
		else
		{
			foreach(TaskData task in GameData.singleTon().taskPrototype.tasks)
			{
				if(task.showType == TaskShowType.starTask && task.refChapterID == pChapterID)
				{
					int _idx = 0;
					for(int i=0; i<_tasks.Count; i++)
					{
						if(task.taskCondition > _tasks[i].taskCondition)
						{
							_idx = i+1;					
						}
						else
						{
							break;
						}
					}
					
					_tasks.Insert(_idx, task);
				}
			}
		}
		
		return _tasks;
	}
	
	public static List<TaskData> getStageTask()
	{
		List<TaskData> _tasks = new List<TaskData>();
		
		if(PrototypeParser.isJingYing)
		{
			foreach(TaskData task in GameData.singleTon().taskPrototype.tasks_JingYing)
			{
				if(task.showType == TaskShowType.stageTask)
				{
					// Same insertion as in getStarTaskOfChapter, over every stage task regardless
					// of chapter.
					int _idx = 0;
					for(int i=0; i<_tasks.Count; i++)
					{
						if(task.taskCondition > _tasks[i].taskCondition)
						{
							_idx = i+1;					
						}
						else
						{
							break;
						}
					}
					
					_tasks.Insert(_idx, task);
				}
			}
		}
		else
		{
			foreach(TaskData task in GameData.singleTon().taskPrototype.tasks)
			{
				if(task.showType == TaskShowType.stageTask)
				{
					int _idx = 0;
					for(int i=0; i<_tasks.Count; i++)
					{
						if(task.taskCondition > _tasks[i].taskCondition)
						{
							_idx = i+1;					
						}
						else
						{
							break;
						}
					}
					
					_tasks.Insert(_idx, task);
				}
			}
		}
		
		return _tasks;
	}
	
	public static List<TaskData> getDataTask()
	{
		List<TaskData> _tasks = new List<TaskData>();
		
		if(PrototypeParser.isJingYing)
		{
			foreach(TaskData task in GameData.singleTon().taskPrototype.tasks_JingYing)
			{
				if(task.showType == TaskShowType.dataTask)
				{
					int _idx = 0;
					for(int i=0; i<_tasks.Count; i++)
					{
						// Ordering is by taskType, then by taskCondition within a type. A new task
						// goes before the first task of equal type whose condition is not smaller.
						if(task.taskType > _tasks[i].taskType)
						{
							_idx = i+1;					
						}
						else if(task.taskType == _tasks[i].taskType)
						{
							if(task.taskCondition > _tasks[i].taskCondition)
							{
								_idx = i+1;
							}
							else
							{
								break;
							}
						}
						else
						{
							break;
						}
					}
					
					_tasks.Insert(_idx, task);
				}
			}
		}
		else
		{
			foreach(TaskData task in GameData.singleTon().taskPrototype.tasks)
			{
				if(task.showType == TaskShowType.dataTask)
				{
					int _idx = 0;
					for(int i=0; i<_tasks.Count; i++)
					{
						if(task.taskType > _tasks[i].taskType)
						{
							_idx = i+1;					
						}
						else if(task.taskType == _tasks[i].taskType)
						{
							if(task.taskCondition > _tasks[i].taskCondition)
							{
								_idx = i+1;
							}
							else
							{
								break;
							}
						}
						else
						{
							break;
						}
					}
					
					_tasks.Insert(_idx, task);
				}
			}
		}
		
		// 归类找出需要显示的日常任务
		List<List<TaskData>> _showTasks = new List<List<TaskData>>();
		int _curTypeCount = -1;
		TaskType _curTaskType = TaskType.defaultType;
		// The sorted list keeps each type contiguous, so a new sublist starts whenever the type
		// changes. Types A, A, B give two groups.
		for(int i=0; i<_tasks.Count; i++)
		{
			if(_tasks[i].taskType != _curTaskType)
			{
				_curTypeCount++;
				
				List<TaskData> _subList = new List<TaskData>();
				_showTasks.Add(_subList);
				
				_curTaskType = _tasks[i].taskType;
				_showTasks[_curTypeCount].Add(_tasks[i]);
			}
			else
			{
				_showTasks[_curTypeCount].Add(_tasks[i]);
			}
		}
		
		_tasks = new List<TaskData>();
		for(int i=0; i<_showTasks.Count; i++)
		{
			// The result holds one entry per group, in type order: whatever
			// getExecutingTaskFromList picks from that group.
			_tasks.Add(PlayerTaskData.getExecutingTaskFromList(_showTasks[i]));
		}
		
		return _tasks;
	}
}
