/// <summary>
/// 光效的类型
/// </summary>

public enum EffectType 
{
	
	/// <summary>
	/// The values run explicitly from 0 to 3, so an unset EffectType field defaults to TrailEffect.
	/// </summary>
	TrailEffect			=	0	,
	
	ParticleEffect		=	1	,
	
	MeshEffect			=	2	,
	
	ComposeEffect		=	3	,
	
};
