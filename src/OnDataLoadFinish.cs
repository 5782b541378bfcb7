/// <summary>
/// 所有数据加载完毕后方法
/// </summary>
public delegate void OnDataLoadFinish();
