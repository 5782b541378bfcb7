	/// <summary>
	/// 角色的类型：敌人或者队员
	/// </summary>
public enum CharacterTag 
{
	/// <summary>
	/// 敌人
	/// </summary>
	enemy 			= 	0	,
	
	/// <summary>
	/// 队员
	/// </summary>
	hero 			= 	1	,
};
