/// <summary>
/// Sound categories for game events, numbered 0 to 5, with Game_Fight as the zero default.
/// </summary>
public enum GameSoundType 
  {
   	Game_Fight			=	0	,	// 战斗
   	Game_Transition		=	1	,	// 转场
   	Game_Charge			=	2	,	// 冲锋
   	Game_Bump			=	3	,	// 碰撞
   	Game_Win			=	4	,	// 胜利
   	Game_Lose			=	5	,	// 失败
};
