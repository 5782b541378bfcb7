/*
 * Finds the experience for an ID and level in GameData's experience table, and gives 0 when there
 * is none.
 */
using System.Collections.Generic;

public class ExpPrototype
{
	public List<ExpData> exps;
	public ExpPrototype ()
	{
	}

	public static int getExpByIDAndLevel(int pExpID, int pLevel)
	{
		int tExp = 0;

		//根据ID得到对应的经验数据列表
		foreach (ExpData t in GameData.singleTon().expPrototype.exps)
		{
			if (t.expID == pExpID)
			{
				bool isReturned = false;
				//从数据列表中找到对应等级的经验值
				foreach (ExpValue k in t.expValues)
				{
					if (k.level == pLevel)
					{
						tExp = k.exp;
						isReturned = true;
						break;
					}
				}
				// Only a found level ends the outer loop, so later rows with the same expID are
				// searched as well.
				if (isReturned)
				{
					break;
				}
			}
		}
		return tExp;
	}

}
