/// <summary>
/// 套接字监听接口
/// </summary>
public interface SocketClassListener
{
    /// <summary>
    /// 收到数据后的处理方法
    /// </summary>
   void receiveJSON(string jsonData);

    /// <summary>
    /// 连接成功
    /// </summary>
   void  finishConnection ();

    /// <summary>
    /// 当连接服务器失败时会调用此方法
    /// </summary>
     void failedConnection();

    /// <summary>
    /// 当获取数据超时时会调用此方法
    /// </summary>
     void  timeOut();
}
