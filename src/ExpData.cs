/*
 * Groups a list of per-level ExpValue entries under one expID, matching the expID field in
 * HeroData.
 */
using System.Collections.Generic;
/// <summary>
/// 经验数据
/// </summary>
public struct ExpData {
	
	public int expID;
	
	public List<ExpValue> expValues;
};
