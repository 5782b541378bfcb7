/// <summary>
/// 任务状态
/// </summary>
public enum TaskState 
{
	/// <summary>
	/// Contiguous values from 0 to 2; inProcess is 0, so an unset PlayerTask.taskState reads as
	/// inProcess.
	/// </summary>
	inProcess		=	0	,
	accomplished	=	1	,
	taken			=	2	,
};
