/// <summary>
/// 镜头震动的类型
/// </summary>
public enum CameraShakeType 
{
	/// <summary>
	/// ShortShake is 0, so an unset field selects the short shake.
	/// </summary>
	ShortShake		=	0	,
	LongShake		=	1	,
};
