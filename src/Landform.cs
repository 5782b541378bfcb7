/// <summary>
/// 地形的类型
/// </summary>
public enum Landform {

	/// <summary>
	/// land is 0, so an unset Landform field reads as land.
	/// </summary>
	land	= 	0	,
	water	= 	1	,
};
