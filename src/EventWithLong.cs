/// <summary>
/// 一个委托，定义一个包含参数为Long且没有返回值的方法
/// </summary>
public delegate void EventWithLong(long msg);
