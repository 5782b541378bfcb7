/*
 * Holds VIP data. getVipDataByLevel returns the first entry with the level from GameData's list,
 * or a new default VipData.
 */
using System.Collections.Generic;

public class VipPrototype
{
	public List<VipData> vips;
	
	public static VipData getVipDataByLevel(int pLevel)
	{
		foreach(VipData vipData in GameData.singleTon().vipPrototype.vips)
		{
			if(vipData.level == pLevel)
			{
				return vipData;
			}
		}
		
		return new VipData();
	}
}
