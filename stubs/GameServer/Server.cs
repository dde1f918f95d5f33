// The stand-in game server: not the game's server. One port on 127.0.0.1 takes both the client's framed TCP
// (8-byte little-endian header: size incl. header, check 0, version, main id, sub id) and plain HTTP GETs for
// the files in www/. Rooms get ports of their own. Parts register their handlers through static Register(Server).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    /// <summary>One decoded request.</summary>
    public class Frame
    {
        public int Main, Sub;
        public byte[] Body;
        public BinaryReader Reader() => new BinaryReader(new MemoryStream(Body));
    }

    /// <summary>Builds a little-endian body the way the client's ByteBuffer reads it.</summary>
    public class Body
    {
        readonly MemoryStream ms = new MemoryStream();
        public readonly BinaryWriter W;
        public Body() { W = new BinaryWriter(ms); }
        public Body Byte(int v) { W.Write((byte)v); return this; }
        public Body Short(int v) { W.Write((short)v); return this; }
        public Body Int(int v) { W.Write(v); return this; }
        public Body Long(long v) { W.Write(v); return this; }
        public Body Bytes(byte[] b) { W.Write(b); return this; }
        public Body Zero(int n) { W.Write(new byte[n]); return this; }
        /// <summary>A fixed-size UTF-8 string field, NUL padded.</summary>
        public Body Str(string s, int size)
        {
            var b = new byte[size];
            var e = Encoding.UTF8.GetBytes(s ?? "");
            Array.Copy(e, b, Math.Min(e.Length, size - 1));
            W.Write(b);
            return this;
        }
        public byte[] ToArray() => ms.ToArray();
        public int Length => (int)ms.Length;
    }

    public static class Fields
    {
        /// <summary>Reads a fixed-size UTF-8 string field up to its first NUL.</summary>
        public static string Str(this BinaryReader r, int size)
        {
            var b = r.ReadBytes(size);
            int n = Array.IndexOf(b, (byte)0);
            return Encoding.UTF8.GetString(b, 0, n < 0 ? b.Length : n);
        }
    }

    /// <summary>A client connection.</summary>
    public class Session
    {
        public readonly TcpClient Tcp;
        public readonly Endpoint Endpoint;
        public int UserId;
        public object Tag;
        readonly object sendLock = new object();
        public Session(TcpClient tcp, Endpoint ep) { Tcp = tcp; Endpoint = ep; }

        public void Send(int main, int sub, byte[] body = null)
        {
            body ??= Array.Empty<byte>();
            var f = new byte[8 + body.Length];
            BitConverter.GetBytes((ushort)f.Length).CopyTo(f, 0);
            f[3] = 65;
            BitConverter.GetBytes((short)main).CopyTo(f, 4);
            BitConverter.GetBytes((short)sub).CopyTo(f, 6);
            body.CopyTo(f, 8);
            lock (sendLock) { try { Tcp.GetStream().Write(f, 0, f.Length); } catch (Exception) { } }
        }
        public void Send(int main, int sub, Body body) => Send(main, sub, body.ToArray());
        public void Close() { try { Tcp.Close(); } catch (Exception) { } }
    }

    /// <summary>A listening port with its handler table (the hall, or one room).</summary>
    public class Endpoint
    {
        public readonly string Name;
        public int Port;
        public readonly Dictionary<int, Action<Session, Frame>> Handlers = new Dictionary<int, Action<Session, Frame>>();
        public readonly List<Session> Sessions = new List<Session>();
        public Action<Session> Closed;
        public Endpoint(string name) { Name = name; }
        public void On(int main, int sub, Action<Session, Frame> h) => Handlers[main << 16 | sub] = h;
    }

    /// <summary>A player's account, made at first login. Parts add their own fields in partial files.</summary>
    public partial class Account
    {
        public int UserId;
        public string Name, Password, NickName;
        public long Gold, Bank, Ingot;
    }

    public class Server
    {
        public readonly Endpoint Hall = new Endpoint("hall");
        public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        public Account ById(int id) => Accounts.Values.FirstOrDefault(a => a.UserId == id);
        public readonly string Www;
        public readonly object Lock = new object();
        public Server(string www) { Www = www; }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 9000;
            if (args.Length > 1) Rooms.MatchSeconds = int.Parse(args[1]); // the match clock, in seconds
            var s = Create(Path.Combine(AppContext.BaseDirectory, "www"));
            s.Start(s.Hall, port);
            Console.WriteLine("stand-in game server on 127.0.0.1:" + s.Hall.Port);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>A server with every part's handlers registered (each part has a static Register(Server)).</summary>
        public static Server Create(string www)
        {
            var s = new Server(www);
            foreach (var t in typeof(Server).Assembly.GetTypes().Where(t => t.Namespace == "GameServer"))
                t.GetMethod("Register", new[] { typeof(Server) })?.Invoke(null, new object[] { s });
            return s;
        }

        /// <summary>Listens for an endpoint on 127.0.0.1 (port 0: a free one) and returns the port.</summary>
        public int Start(Endpoint ep, int port = 0)
        {
            var l = new TcpListener(IPAddress.Loopback, port);
            l.Start();
            ep.Port = ((IPEndPoint)l.LocalEndpoint).Port;
            new Thread(() => { while (true) { var c = l.AcceptTcpClient(); new Thread(() => Serve(ep, c)) { IsBackground = true }.Start(); } }) { IsBackground = true }.Start();
            return ep.Port;
        }

        void Serve(Endpoint ep, TcpClient c)
        {
            var s = new Session(c, ep);
            var st = c.GetStream();
            try
            {
                var head = new byte[8];
                if (!Fill(st, head, 4)) return;
                if (Encoding.ASCII.GetString(head, 0, 4) is "GET " or "POST" or "HEAD") { Http(st, head); return; }
                lock (Lock) ep.Sessions.Add(s);
                if (!Fill(st, head, 4, 4)) return;
                while (true)
                {
                    int size = BitConverter.ToUInt16(head, 0);
                    var f = new Frame { Main = BitConverter.ToInt16(head, 4), Sub = BitConverter.ToInt16(head, 6), Body = new byte[Math.Max(0, size - 8)] };
                    if (!Fill(st, f.Body, f.Body.Length)) return;
                    Dispatch(s, f);
                    if (!Fill(st, head, 8)) return;
                }
            }
            catch (Exception e) when (e is IOException or ObjectDisposedException or SocketException) { }
            finally
            {
                lock (Lock) { if (ep.Sessions.Remove(s)) ep.Closed?.Invoke(s); }
                c.Close();
            }
        }

        void Dispatch(Session s, Frame f)
        {
            if (!s.Endpoint.Handlers.TryGetValue(f.Main << 16 | f.Sub, out var h))
            {
                Console.WriteLine($"[{s.Endpoint.Name}] unknown request {f.Main}/{f.Sub} ({f.Body.Length} bytes)");
                return;
            }
            try { lock (Lock) h(s, f); }
            catch (Exception e) { Console.WriteLine($"[{s.Endpoint.Name}] {f.Main}/{f.Sub}: {e}"); }
        }

        static bool Fill(Stream st, byte[] b, int n, int at = 0)
        {
            for (int got = 0; got < n;)
            {
                int r = st.Read(b, at + got, n - got);
                if (r <= 0) return false;
                got += r;
            }
            return true;
        }

        /// <summary>Serves www/ by the request path's file name (any host, any folder).</summary>
        void Http(Stream st, byte[] first)
        {
            var sb = new StringBuilder(Encoding.ASCII.GetString(first, 0, 4));
            int b;
            while (!sb.ToString().EndsWith("\r\n\r\n") && (b = st.ReadByte()) >= 0) sb.Append((char)b);
            var path = Uri.UnescapeDataString(sb.ToString().Split(' ')[1].Split('?')[0]);
            var file = Path.Combine(Www, Path.GetFileName(path));
            byte[] body = File.Exists(file) ? File.ReadAllBytes(file) : null;
            Console.WriteLine("[http] " + path + (body == null ? " not found" : ""));
            var head = body == null ? "HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"
                : $"HTTP/1.1 200 OK\r\nContent-Type: application/octet-stream\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n";
            var h = Encoding.ASCII.GetBytes(head);
            st.Write(h, 0, h.Length);
            if (body != null) st.Write(body, 0, body.Length);
            st.Flush();
        }
    }
}
