/// <summary>
/// 任务数据
/// </summary>
public struct TaskData {
	
	/// <summary>
	/// taskModel is a plain int with no enum attached; the fields below use the TaskType and
	/// TaskShowType enums, whose values skip numbers (TaskType has no 3 or 8, and TaskShowType has
	/// no 3), so a cast from an int can hold a value that names no member.
	/// </summary>
	public int taskModel;
	
	/// <summary>
	/// 任务id
	/// </summary>
	public int taskID;
	
	/// <summary>
	/// 任务名
	/// </summary>
	public string taskName;
	
	/// <summary>
	/// 任务图标
	/// </summary>
	public string taskIcon;
	
	/// <summary>
	/// 任务描述
	/// </summary>
	public string taskDescription;
	
	/// <summary>
	/// 任务条件类型
	/// </summary>
	public TaskType taskType;
	
	/// <summary>
	/// 任务条件
	/// </summary>
	public int taskCondition;
	
	/// <summary>
	/// 任务显示类型
	/// </summary>
	public TaskShowType showType;
	
	/// <summary>
	/// 关联的章节ID
	/// </summary>
	public int refChapterID;
	
	/// <summary>
	/// 前置任务ID
	/// </summary>
	public int parentTaskID;
	
	/// <summary>
	/// 开启任务的等级
	/// </summary>
	public int activeLevel;
	
	/// <summary>
	/// 关联的关卡
	/// </summary>
	public int activeStageID;
	
	/// <summary>
	/// 奖励
	/// </summary>
	public ObtainItemMessage rewards;
};
