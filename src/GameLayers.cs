/// <summary>
/// 游戏的层索引
/// </summary>
public enum GameLayers {

	/// <summary>
	/// 普通层
	/// </summary>
	NormalLayer			= 	9	,

	/// <summary>
	/// 特殊层
	/// </summary>
	SpecialLayer		=	10	,
	
	/// <summary>
	/// 玩家层
	/// </summary>
	HeroLayer			=	11	,
	
	/// <summary>
	/// 敌人层
	/// </summary>
	EnemyLayer			=	12	,
	
		/// <summary>
	/// 最终层，用于显示所有精灵的效果
	/// </summary>
	FinalLayer			=	15	,
};
