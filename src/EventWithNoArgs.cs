/// <summary>
/// 一个委托，定义一个没有参数也没有返回值的方法
/// </summary>
public delegate void EventWithNoArgs();
