using System.Collections.Generic;

public class CumulationLoginPrototype
{
	public List<CumulationLoginData> cumulationLogins;
	public CumulationLoginPrototype ()
	{
	}

	/// <summary>
	/// 通过累计登录的天数得到累计登录的奖励信息
	/// </summary>
	/// <returns>The cumulation login data by count.</returns>
	/// <param name="pCount">P count.</param>
	public static CumulationLoginData getCumulationLoginDataByCount(int pCount)
	{
		foreach(CumulationLoginData t in GameData.singleTon().cumulationLoginPrototype.cumulationLogins)
		{
			if(t.count == pCount)
			{
				return t;
			}
		}
		return default(CumulationLoginData);
	}
}
