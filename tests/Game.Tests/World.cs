// Shared test start-up: the stand-in server in-process on a free port, a fresh data folder, the program run from scene 0.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

public static class World
{
    static GameServer.Server server;
    /// <summary>The stand-in game server, started once for the test run; GAME_SERVER points the client at it.</summary>
    public static GameServer.Server Server
    {
        get
        {
            if (server != null) return server;
            server = GameServer.Server.Create(Path.Combine(Repo(), "stubs", "GameServer", "www"));
            Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1:" + server.Start(server.Hall));
            return server;
        }
    }
    public static string Data { get; private set; }
    static string Repo([CallerFilePath] string me = "") => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(me), "..", ".."));
    static int accounts;

    /// <summary>A new start as a user's would be: server up, fresh data folder (or the given one, for a second start), the
    /// game's singletons dropped as a new process has them, scene 0 loaded.</summary>
    public static void Start(string data = null)
    {
        _ = Server;
        Data = data ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Program.Setup(Data);
        Engine.ResourcesFolder = Path.Combine(Repo(), "002_WelteRo", "Resources");
        Fresh();
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    }

    static (FieldInfo f, object v)[] initial;
    // As a new process: the game's static flags, numbers and strings back to their first values, its singletons dropped.
    static void Fresh()
    {
        var fields = typeof(Global).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(f => !f.IsInitOnly && !f.IsLiteral && (f.FieldType == t || f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string))));
        initial ??= fields.Select(f => (f, f.FieldType == f.DeclaringType ? null : f.GetValue(null))).ToArray();
        foreach (var (f, v) in initial) f.SetValue(null, v);
        // Singleton<T> keeps its instance in a readonly field: as in a new process, its fields go back to a new T's.
        foreach (var t in typeof(Global).Assembly.GetTypes().Where(t => t.BaseType is { IsGenericType: true } b && b.GetGenericTypeDefinition() == typeof(Singleton<>)))
        {
            object live = t.BaseType.GetProperty("Instance").GetValue(null), fresh = Activator.CreateInstance(t);
            for (var c = t; c != typeof(object); c = c.BaseType)
                foreach (var f in c.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) f.SetValue(live, f.GetValue(fresh));
        }
    }

    /// <summary>Runs frames until the condition holds (true) or the time is up (false).</summary>
    public static bool Until(Func<bool> done, float seconds = 30)
    {
        var end = DateTime.Now.AddSeconds(seconds);
        while (!done())
        {
            if (DateTime.Now > end) return false;
            Engine.RunFrames(1);
        }
        return true;
    }

    /// <summary>Typed host commands, one a line; returns what they printed.</summary>
    public static string Run(params string[] commands)
    {
        var o = new StringWriter();
        foreach (var c in commands) Program.Run(c, o);
        return o.ToString();
    }

    /// <summary>The screen as `show` prints it.</summary>
    public static string Screen(string path = null)
    {
        var o = new StringWriter();
        Program.Show(path, o);
        return o.ToString();
    }

    /// <summary>The host path of an object ("name#k" where earlier siblings share its name).</summary>
    public static string PathOf(Transform t)
    {
        if (t.parent is null) return t.name;
        int k = 1;
        for (int i = 0; i < t.GetSiblingIndex(); i++) if (t.parent.GetChild(i).name == t.name) k++;
        return PathOf(t.parent) + "/" + t.name + (k > 1 ? "#" + k : "");
    }

    public static bool Shown(string path) => Program.FindPath(path)?.activeInHierarchy == true;
    public static bool InScene(string name) => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == name;
    public const string LoginScreen = "Canvas_main/LoadingView/";

    /// <summary>From a new start to the login screen with its WeChat and account buttons.</summary>
    public static void ToLogin(string data = null)
    {
        Start(data);
        if (!Until(() => Shown(LoginScreen + "green"))) throw new Exception("no login screen:\n" + Screen());
    }

    /// <summary>Logs in through the login screen's account panel (a new account unless the name is known).</summary>
    public static void Login(string account, string password)
    {
        Run("click " + LoginScreen + "green", "type " + LoginScreen + "LoadPanel/Account " + account,
            "type " + LoginScreen + "LoadPanel/Password " + password, "click " + LoginScreen + "LoadPanel/loginButton");
    }

    /// <summary>A new user from the start to the hall; returns the account name.</summary>
    public static string ToHall(string account = null, string password = "secret")
    {
        account ??= "user" + ++accounts;
        ToLogin();
        Login(account, password);
        if (!Until(InHall)) throw new Exception("not in the hall:\n" + Screen());
        return account;
    }

    /// <summary>The hall is up: the Lobby scene with its window showing the user.</summary>
    public static bool InHall() => InScene("Lobby") && !string.IsNullOrEmpty(Program.FindPath(Nick)?.GetComponent<UnityEngine.UI.Text>()?.text);
    public const string Nick = "Canvas_Lobby/Panel/Panel_Main/Top/Face/_lbNickName";
}
