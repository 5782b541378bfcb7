using System.Collections.Generic;

public class HeroPrototype
{
	public List<HeroData> heros;
	public HeroPrototype ()
	{
	}

	/// <summary>
	/// 根据ID得到英雄的基础数据
	/// </summary>
	/// <returns>The hero prototype.</returns>
	/// <param name="pHeroPrototype">P hero prototype.</param>
	/// <param name="pHeroID">P hero I.</param>
	public static HeroData getHeroPrototype(HeroPrototype pHeroPrototype, int pHeroID)
	{
		foreach (HeroData t in pHeroPrototype.heros) {
			if (t.heroID == pHeroID) {
				return t;
			}
		}
		return default(HeroData);
	}


	/// <summary>
	/// 根据ID和当前等级查找英雄对应转生章节数据
	/// </summary>
	/// <returns>The hero reincarnate.</returns>
	/// <param name="pHeroID">P hero I.</param>
	/// <param name="pLevel">P level.</param>
	public static HeroReincarnate getHeroReincarnate(int pHeroID, int pLevel)
	{
		foreach (HeroData t in GameData.singleTon().heroPrototype.heros) {
			if (t.heroID == pHeroID) {
				foreach (HeroReincarnate r in t.reincarnates) {
					if (r.level == pLevel) {
						return r;
					}
				}
			}
		}
		return default(HeroReincarnate);
	}
}
