using System.Collections.Generic;

public class GloryPrototype
{
	public Dictionary<int, List<GloryData>> gloryDic;
	public GloryPrototype ()
	{
	}

	/// <summary>
	/// 根据gloryID得到荣誉数据
	/// 没找到返回一个默认
	/// </summary>
	/// <returns>The glory data by I.</returns>
	/// <param name="pGloryID">P glory I.</param>
	public static GloryData getGloryDataByID(int pGloryID)
	{
		foreach (int t in GameData.singleTon().gloryPrototype.gloryDic.Keys) {
			foreach (GloryData k in GameData.singleTon().gloryPrototype.gloryDic[t]) {
				if (k.gloryID == pGloryID) {
					return k;
				}
			}
		}
		return default(GloryData);
	}

	/// <summary>
	/// 根据showType和level找到对应的荣誉数据
	/// 没找到返回一个默认
	/// </summary>
	/// <returns>The glory data by level.</returns>
	/// <param name="pShowType">P show type.</param>
	/// <param name="pLevel">P level.</param>
	public static GloryData getGloryDataByShowTypeAndLevel(int pShowType, int pLevel)
	{
		foreach (GloryData t in GameData.singleTon().gloryPrototype.gloryDic[pShowType]) {
			if (t.level == pLevel) {
				return t;
			}
		}
		return default(GloryData);
	}

	/// <summary>
	/// 根据showType找到该类型最低的level
	/// </summary>
	/// <returns>The level of glory data by show type.</returns>
	/// <param name="pShowType">P show type.</param>
	public static int getBaseLevelOfShowType(int pShowType)
	{
		int tValue = int.MaxValue;
		foreach (GloryData t in GameData.singleTon().gloryPrototype.gloryDic[pShowType]) {
			if (t.level < tValue) {
				tValue = t.level;
			}
		}
		return tValue;
	}
}
