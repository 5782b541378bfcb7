/*
 * The game server connection. A background thread connects and then reads messages; each message in
 * both directions is a 4-byte big-endian length followed by that many bytes of UTF-8 JSON text. The
 * listener hears of the connection, each whole message, and a failed or broken connection; nothing
 * is reported after close.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

public class SocketClass
{
    //连接超时(毫秒)
    private const int connectTimeout = 10000;
    //单条消息的最大长度
    private const int maxMessageLength = 16 * 1024 * 1024;

    private SocketClassListener listener;
    private TcpClient client;
    private NetworkStream stream;
    /// <summary>
    /// Serialises writes so that frames sent from different threads never interleave on the stream.
    /// </summary>
    private readonly object sendLock = new object();
    /// <summary>
    /// Set by close, a timeout or a failure. It is volatile because the reader thread and callers
    /// on other threads all check it.
    /// </summary>
    private volatile bool isClosed = false;

    public SocketClass(SocketClassListener pListener)
    {
        listener = pListener;
    }

    /// <summary>
    /// 在后台线程中连接并读取消息
    /// </summary>
    public void connect(string pIp, int pPort)
    {
        Thread thread = new Thread(() => run(pIp, pPort));
        // As a background thread it does not keep the process alive on exit; run does the connect,
        // the notifications and the read loop on it.
        thread.IsBackground = true;
        thread.Start();
    }

    /// <summary>
    /// 发送一条消息
    /// </summary>
    public void sendData(JSONObject pJson)
    {
        // Messages sent before the connection is made, or after it has ended, are logged and
        // dropped.
        if (isClosed || stream == null)
        {
            Debug.LogWarning("socket not connected, dropped: " + pJson.print());
            return;
        }
        byte[] body = Encoding.UTF8.GetBytes(pJson.print());
        byte[] frame = new byte[4 + body.Length];
        // The length is written big-endian, so a 300-byte body gives the header bytes 0, 0, 1, 44.
        frame[0] = (byte)(body.Length >> 24);
        frame[1] = (byte)(body.Length >> 16);
        frame[2] = (byte)(body.Length >> 8);
        frame[3] = (byte)body.Length;
        Buffer.BlockCopy(body, 0, frame, 4, body.Length);
        try
        {
            lock (sendLock)
            {
                stream.Write(frame, 0, frame.Length);
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning("socket send failed: " + e.Message);
            // A failed write is reported as a broken connection, and only once.
            brokenConnection();
        }
    }

    public void close()
    {
        // The flag is set before the client is closed, so the reader's resulting exception and any
        // later callback see a deliberate close and stay silent.
        isClosed = true;
        if (client != null)
        {
            client.Close();
        }
    }

    private void run(string pIp, int pPort)
    {
        try
        {
            client = new TcpClient();
            Task connectTask = client.ConnectAsync(pIp, pPort);
            // Wait gives up after connectTimeout milliseconds. listener.timeOut is called only if
            // close did not happen meanwhile, and isClosed is set so that no later failure is
            // reported.
            if (!connectTask.Wait(connectTimeout))
            {
                client.Close();
                if (!isClosed)
                {
                    isClosed = true;
                    listener.timeOut();
                }
                return;
            }
            stream = client.GetStream();
        }
        catch (Exception e)
        {
            Debug.LogWarning("socket connect failed: " + e.Message);
            brokenConnection();
            return;
        }
        // close may have been called while connecting; in that case the listener hears nothing.
        if (isClosed)
        {
            client.Close();
            return;
        }
        listener.finishConnection();

        try
        {
            byte[] head = new byte[4];
            while (!isClosed)
            {
                readFully(head, 4);
                // Decodes the big-endian length, so the bytes 0, 0, 1, 44 give 300. A first byte
                // of 128 or more makes the int negative, and the check below rejects it.
                int length = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
                if (length < 0 || length > maxMessageLength)
                {
                    throw new IOException("bad message length " + length);
                }
                byte[] body = new byte[length];
                readFully(body, length);
                // A message that finishes arriving after close is dropped.
                if (!isClosed)
                {
                    listener.receiveJSON(Encoding.UTF8.GetString(body));
                }
            }
        }
        catch (Exception e)
        {
            if (!isClosed)
            {
                Debug.LogWarning("socket read failed: " + e.Message);
            }
        }
        // Reached when the loop ends or fails; brokenConnection stays silent if close was called.
        brokenConnection();
    }

    private void readFully(byte[] pBuffer, int pLength)
    {
        int offset = 0;
        while (offset < pLength)
        {
            // Read can return fewer bytes than asked, so this loops until pLength bytes are in; a
            // return of 0 means the peer closed the connection.
            int count = stream.Read(pBuffer, offset, pLength - offset);
            if (count <= 0)
            {
                throw new IOException("connection closed by server");
            }
            offset += count;
        }
    }

    //连接失败或中断时只通知一次，主动关闭后不再通知
    private void brokenConnection()
    {
        if (isClosed)
        {
            return;
        }
        isClosed = true;
        if (client != null)
        {
            client.Close();
        }
        listener.failedConnection();
    }
}
