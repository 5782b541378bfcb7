using System.Collections.Generic;
public class BreachValuePrototype
{
	public List<BreachValueData> breachValues;
	public BreachValuePrototype ()
	{
	}

	/// <summary>
	/// 根据品质和当前突破次数获取对应的突破数据
	/// </summary>
	/// <returns>The breach data of quality.</returns>
	/// <param name="pBreachValuePrototype">P breach value prototype.</param>
	/// <param name="pQuality">P quality.</param>
	/// <param name="pBreachCount">P breach count.</param>
	public static BreachValueData getBreachDataOfQuality(BreachValuePrototype pBreachValuePrototype, int pQuality, int pBreachCount)
	{
		foreach(BreachValueData t in pBreachValuePrototype.breachValues)
		{
			if(t.quality < 4)
			{
				if(t.quality == pQuality)
				{
					if(t.breachCount == pBreachCount)
					{
						return t;
					}
				}
			}
			else
			{
				if(pQuality == 4)
				{
					if(t.breachCount == pBreachCount)
					{
						return t;
					}
				}
			}
		}
		return default(BreachValueData);
	}
}
