/// <summary>
///定义传递一个Int和一个bool的Event类型
/// </summary>
public delegate void EventWithIntAndBool (int msg, bool isTrue);
