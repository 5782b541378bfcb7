using System.Collections.Generic;

public class HeroSoulPrototype
{
	public List<HeroSoulData> heroSouls;
	public HeroSoulPrototype ()
	{
	}

	/// <summary>
	/// 通过ID查找英雄内功初始数据
	/// </summary>
	/// <returns>The hero soul prototype by I.</returns>
	/// <param name="pHeroSoulPrototype">P hero soul prototype.</param>
	/// <param name="pHeroID">P hero I.</param>
	public static HeroSoulData getHeroSoulPrototypeByID(HeroSoulPrototype pHeroSoulPrototype, int pHeroID)
	{
		foreach (HeroSoulData t in pHeroSoulPrototype.heroSouls) {
			if (t.heroID == pHeroID) {
				return t;
			}
		}
		return default(HeroSoulData);
	}
}
