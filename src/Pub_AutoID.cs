using UnityEngine;

public class Pub_AutoID
{
	// 无效的编号: 没有真实的id取这个值(未装备的兵法 heroID, 兵法列表的"全部"页)
	public const int errorInt = -1;
}
