/// <summary>
/// 玩家的任务信息
/// </summary>
public struct PlayerTask {
	/// <summary>
	/// 任务状态
	/// </summary>
	public TaskState taskState;
	
	/// <summary>
	/// 任务id
	/// </summary>
	public int taskID;
	
	/// <summary>
	/// 任务条件类型
	/// </summary>
	public TaskType taskType;
	
	/// <summary>
	/// 当前任务完成数量
	/// </summary>
	public int currentCount;	// 当前的进度
	
	/// <summary>
	/// 总量
	/// </summary>
	public int requiredCount;	// 任务所需的数量
	
	/// <summary>
	/// rewards uses the same ObtainItemMessage type as TaskData.rewards, and taskType above uses
	/// the same TaskType enum as TaskData.
	/// </summary>
	public ObtainItemMessage rewards;
};
