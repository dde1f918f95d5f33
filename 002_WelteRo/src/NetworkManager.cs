/*
 * Runs the client's single TCP link. Connect requests are only queued; Update carries them out
 * after handing on the frames already received, and each new socket gets its own reader thread.
 * Every frame the reader queues is tagged with the connection that read it, so frames and end
 * markers from a replaced or closed connection are dropped. After a connect, hall requests go on
 * to LobbyResolveData.SucceedHallNet, and room ones to RoomResolveData logon or the reconnect
 * prompt. Sends from any thread share one lock.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// Owns the one TCP connection, to the hall or to a room. Frames are an 8-byte little-endian
/// header (ushort size incl. header, byte check, byte version, short main id, short sub id) plus
/// body. A socket thread reads frames; Update hands them to LobbyResolveData or RoomResolveData on
/// the main thread. Connect requests wait for the next Update, so a handler that asks for the next
/// hall request and then calls Close() closes only the old connection.
/// </summary>
public class NetworkManager : MonoBehaviour
{
    public static int rc_Num;
    public static int count;
    public static int m_ErrorCode;
    /// <summary>
    /// This field is static. SendConnect sets it, and BreakLine_Client and RusumeGame read it to
    /// choose where to reconnect.
    /// </summary>
    public static SceneEnum m_SceneType = SceneEnum.Scene_Hall;

    public string m_CurIp;
    public int m_CurPort;
    public ILoginProcess loginProcess;

    /// <summary>
    /// closed marks a connection that Close ended on purpose, so its reader thread queues no
    /// disconnect marker.
    /// </summary>
    class Conn { public TcpClient tcp; public NetworkStream stream; public SceneEnum scene; public string host; public int port; public bool closed; }
    class Request { public SceneEnum scene; public NetDetailType type; public bool reconnect; }

    Conn m_Conn;
    /// <summary>
    /// Holds the type of the last hall request. A reconnect repeats it; in the room, Connect does
    /// not use the type.
    /// </summary>
    NetDetailType m_LastHallType = NetDetailType.Login;
    /// <summary>
    /// Used only on the main thread, so it has no lock, unlike m_Recv, which the reader threads
    /// fill.
    /// </summary>
    readonly Queue<Request> m_Pending = new Queue<Request>();
    readonly Queue<KeyValuePair<Conn, byte[]>> m_Recv = new Queue<KeyValuePair<Conn, byte[]>>();
    readonly object m_SendLock = new object();
    const int ConnectTimeout = 5000;

    public static string HallHost
    {
        get
        {
            string env = Environment.GetEnvironmentVariable("GAME_SERVER");
            // GAME_SERVER given as host:port overrides SocketConfig, and only the part before the
            // first ':' is the host.
            return string.IsNullOrEmpty(env) ? SocketConfig.host : env.Split(':')[0];
        }
    }

    /// <summary>The hall port: GAME_SERVER may name one as host:port.</summary>
    public static int HallPort
    {
        get
        {
            string[] env = (Environment.GetEnvironmentVariable("GAME_SERVER") ?? "").Split(':');
            // A GAME_SERVER value with no ':' overrides only the host and keeps SocketConfig.port.
            return env.Length > 1 ? int.Parse(env[1]) : SocketConfig.port;
        }
    }

    public void InitCreateLoginProcess(LoginChannel channel)
    {
        loginProcess = LoginProcessFactory.CreateLoginProcess(channel);
    }

    public void Login(NetDetailType type)
    {
        SendConnect(SceneEnum.Scene_Hall, type);
    }

    public void SendConnect(SceneEnum scene, NetDetailType type)
    {
        m_SceneType = scene;
        if (scene == SceneEnum.Scene_Hall)
            m_LastHallType = type;
        // Only queued, but m_SceneType changes now, so RusumeGame and BreakLine_Client already see
        // the new scene before any connection exists.
        m_Pending.Enqueue(new Request { scene = scene, type = type });
    }

    // Player chose to retry after a broken line: reconnect to the last server and log on again.
    public void BreakLine_Client()
    {
        rc_Num++;
        count++;
        // reconnect makes Connect open a new socket even when the host and port are unchanged.
        m_Pending.Enqueue(new Request { scene = m_SceneType, type = m_LastHallType, reconnect = true });
    }

    public void RusumeGame()
    {
        // Resumes only in a room scene with no connection and no request waiting, so it never
        // queues a second reconnect.
        if (m_SceneType == SceneEnum.Scene_Room && m_Conn == null && m_Pending.Count == 0
            && Global.Instance.SceneManager.m_CurSence != SceneEnum.Scene_Hall)
            BreakLine_Client();
    }

    public void SocketNullError(int code)
    {
        Close();
        GlobalLobby.ShowBreakLine_Server(code);
    }

    public void Close()
    {
        if (m_Conn == null)
            return;
        // closed is set before the socket closes, so the reader thread, whose Read then fails,
        // queues no disconnect.
        m_Conn.closed = true;
        m_Conn.tcp.Close();
        m_Conn = null;
    }

    public bool SendMessage(byte[] data, int offset, int size, int timeout)
    {
        Conn c = m_Conn;
        if (c == null || data == null)
            return false;
        // The packet is always size bytes. If data holds fewer bytes after offset, the rest stays
        // zero: size 12 with 8 bytes available sends 4 zero bytes at the end.
        byte[] pkt = new byte[size];
        Buffer.BlockCopy(data, offset, pkt, 0, Math.Min(size, data.Length - offset));
        try
        {
            lock (m_SendLock)
            {
                // SendTimeout belongs to the socket, so it is set inside the lock together with
                // the write it applies to.
                c.tcp.SendTimeout = timeout;
                c.stream.Write(pkt, 0, size);
            }
            return true;
        }
        catch (Exception)
        {
            // Any failure, a timeout included, only returns false; the connection stays open.
            return false;
        }
    }

    void Update()
    {
        // The prompts raise this flag, and it is cleared before the request is queued, so the
        // reconnect runs once.
        if (NetThreadController.instance.bReconnect && NetThreadController.instance.step == STEP_RECONNECT.serverConnect)
        {
            NetThreadController.instance.SetReconnect(false, STEP_RECONNECT.none);
            BreakLine_Client();
        }
        List<KeyValuePair<Conn, byte[]>> recv;
        lock (m_Recv)
        {
            // The queue is copied and cleared under the lock and parsed outside it, so reader
            // threads are not blocked while handlers run.
            recv = new List<KeyValuePair<Conn, byte[]>>(m_Recv);
            m_Recv.Clear();
        }
        foreach (KeyValuePair<Conn, byte[]> kv in recv)
        {
            // Drops frames from a connection that has since been replaced or closed.
            if (kv.Key != m_Conn)
                continue;
            if (kv.Value == null)
            {
                // A null frame is the reader thread's end-of-stream marker.
                Close();
                // Hall connections carry one request each and may be closed by the server.
                if (kv.Key.scene == SceneEnum.Scene_Room)
                    GlobalLobby.ShowBreakLine_Server((int)SocketError.SE_OffLine);
                continue;
            }
            // A handler exception is logged and the loop goes on with the next frame.
            try
            {
                if (kv.Key.scene == SceneEnum.Scene_Room)
                    RoomResolveData.Instance.ResolveDataInfo(kv.Value);
                else
                    LobbyResolveData.Instance.ResolveDataInfo(kv.Value);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }
        while (m_Pending.Count > 0)
            Connect(m_Pending.Dequeue());
    }

    void Connect(Request req)
    {
        bool room = req.scene == SceneEnum.Scene_Room;
        string host = room ? m_CurIp : HallHost;
        int port = room ? m_CurPort : HallPort;
        // An existing connection is reused when its scene, host and port match and this is not a
        // reconnect. The after-connect step below runs in both cases.
        if (m_Conn == null || m_Conn.scene != req.scene || m_Conn.host != host || m_Conn.port != port || req.reconnect)
        {
            Close();
            TcpClient tcp = new TcpClient();
            try
            {
                // Wait blocks the main thread for up to ConnectTimeout milliseconds. A refused or
                // unreachable host surfaces as an exception from Wait.
                if (!tcp.ConnectAsync(host, port).Wait(ConnectTimeout))
                    throw new TimeoutException();
            }
            catch (Exception e)
            {
                Debug.LogWarning("connect " + host + ":" + port + " failed: " + e.Message);
                tcp.Close();
                if (req.reconnect)
                    GlobalLobby.ShowEndReconnect();
                else if (room)
                    GlobalLobby.ShowBreakLine_Server((int)SocketError.SE_Reconnect);
                else
                    GlobalLobby.ShowDisConnect_Hall();
                return;
            }
            // NoDelay sends small packets at once instead of holding them to batch.
            tcp.NoDelay = true;
            Conn c = new Conn { tcp = tcp, stream = tcp.GetStream(), scene = req.scene, host = host, port = port };
            m_Conn = c;
            // One reader thread per connection. It is a background thread, so it does not keep the
            // process alive.
            new Thread(() => ReadLoop(c)) { IsBackground = true }.Start();
        }
        if (!room)
        {
            if (req.reconnect)
                Global.Instance.Dialog.Hide(DialogType.Loading); // the loading that the keep-reconnecting prompt opened
            LobbyResolveData.Instance.SucceedHallNet(req.type);
        }
        else if (req.reconnect)
            GlobalLobby.ShowReConnect_Server();
        else
            RoomResolveData.Instance.SendLogonByUserID();
    }

    void ReadLoop(Conn c)
    {
        byte[] head = new byte[SocketConfig.HEAD_LEN];
        // A read error, including the one caused when Close runs on the main thread, ends the loop
        // like an end of stream.
        try
        {
            while (ReadFull(c.stream, head, 0, head.Length))
            {
                // The size is the first two header bytes, little-endian: bytes 0x20 and 0x01 give
                // 0x0120, which is 288 bytes including the header.
                int size = head[0] | (head[1] << 8);
                // A size shorter than the header can't hold a frame, so reading stops and the
                // connection counts as lost.
                if (size < head.Length)
                    break;
                byte[] pkt = new byte[size];
                Buffer.BlockCopy(head, 0, pkt, 0, head.Length);
                if (!ReadFull(c.stream, pkt, head.Length, size - head.Length))
                    break;
                // The whole frame is queued, header included, so the parsers see the bytes exactly
                // as sent.
                lock (m_Recv) m_Recv.Enqueue(new KeyValuePair<Conn, byte[]>(c, pkt));
            }
        }
        catch (Exception) { }
        if (!c.closed)
            lock (m_Recv) m_Recv.Enqueue(new KeyValuePair<Conn, byte[]>(c, null));
    }

    static bool ReadFull(NetworkStream s, byte[] buf, int offset, int len)
    {
        while (len > 0)
        {
            // Read may return fewer bytes than asked for, hence the loop; 0 means the peer has
            // closed the connection.
            int n = s.Read(buf, offset, len);
            if (n <= 0)
                return false;
            offset += n;
            len -= n;
        }
        return true;
    }

    void OnDestroy()
    {
        // Closing the socket makes the reader thread's blocking Read fail, which ends that thread.
        Close();
    }
}

public enum STEP_RECONNECT
{
    none,
    serverConnect,
}

/// <summary>
/// Holds the reconnect request that the prompts raise; NetworkManager.Update carries it out.
/// </summary>
public class NetThreadController
{
    public static readonly NetThreadController instance = new NetThreadController();
    public bool bReconnect { get; private set; }
    public STEP_RECONNECT step { get; private set; }

    public void SetReconnect(bool reconnect, STEP_RECONNECT nextStep)
    {
        // Update acts only when reconnect is true and step is serverConnect, and then resets both.
        bReconnect = reconnect;
        step = nextStep;
    }
}
