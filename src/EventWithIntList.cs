using System.Collections.Generic;
/// <summary>
/// 一个委托，定义一个包含参数为Int列表且没有返回值的方法
/// </summary>
public delegate void EventWithIntList(List<int> msg);
