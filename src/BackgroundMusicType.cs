/// <summary>
/// Identifies background music tracks by int value, with None at 0 as the default for an unset
/// field.
/// </summary>
public enum BackgroundMusicType 
{
	None		=	0	,	//	什么都没有
	Login		=	1	,	//	登录音乐
	MainScene	=	2	,	//	主界面音乐
	Battle1		=	3	,	//	战斗音乐1
	Battle2		=	4	,	//	战斗音乐2
};
