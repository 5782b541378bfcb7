using System.Collections.Generic;

public class PrototypeVersionData
{
    /// <summary>
    /// 服务器端原型数据的公共版本号
    /// </summary>
    public long prototypeVersion;
    /// <summary>
    /// 是否需要更新
    /// </summary>
    public int needUpdate;
    /// <summary>
    /// 如果需要更新，获取最新原型数据的请求指令
    /// </summary>
    public List<int> prototypeCommands;
}
