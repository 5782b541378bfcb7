/// <summary>
/// 品质
/// </summary>
public enum Quality
{
	/// <summary>
	/// The values start at 1, so a default Quality of 0 matches no colour.
	/// </summary>
	white	= 1,
	green	= 2,
	blue 	= 3,
	purple	= 4,
	orange	= 5,
}
