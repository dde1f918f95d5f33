// The start: Unity's part of running the game (scene table, frames, typed commands, printing the screen).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    static readonly Assembly Game = Assembly.Load("Game");

    static Type T(string name)
    {
        var t = Game.GetType(name);
        if (t == null) Console.Error.WriteLine("host: no type " + name + " in the build");
        return t;
    }

    static SceneRoot Root(string name, params string[] types) =>
        new SceneRoot(name, types.Select(T).Where(t => t != null).ToArray());

    /// <summary>Sets the data folders and registers the scenes that the code loads, in build order.</summary>
    public static void Setup(string dataFolder)
    {
        var repo = FindRepo();
        Engine.Reset();
        Engine.ResourcesFolder = Path.Combine(repo, "002_WelteRo", "Resources");
        Engine.DataFolder = dataFolder;
        Directory.CreateDirectory(Path.Combine(dataFolder, "StreamingAssets"));
        Engine.RegisterScene("PreLoad", Root("GamePreLoad", "GamePreLoad"));
        Engine.RegisterScene("Login", Root("GlobalObj", "Global", "NumList", "Core.Main"), Root("Canvas_main"), Root("PlayMovie", "PlayMovie"));
        Engine.RegisterScene("Lobby", Root("Canvas_Lobby"));
    }

    static string FindRepo()
    {
        var d = new DirectoryInfo(AppContext.BaseDirectory);
        while (d != null && !Directory.Exists(Path.Combine(d.FullName, "002_WelteRo"))) d = d.Parent;
        return d?.FullName ?? Directory.GetCurrentDirectory();
    }

    public static int Main(string[] args)
    {
        var data = Environment.GetEnvironmentVariable("GAME_DATA") ?? Path.Combine(Directory.GetCurrentDirectory(), ".gamedata");
        Setup(data);
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.IsInputRedirected ? Console.In : null;
        bool any = false;
        string line;
        while (input != null && (line = input.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            any = true;
            if (!Run(line, Console.Out)) return 0;
        }
        if (!any) { Engine.RunSeconds(5); Show(null, Console.Out); }
        return 0;
    }

    /// <summary>Runs one typed command; false on quit.</summary>
    public static bool Run(string line, TextWriter o)
    {
        var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string cmd = parts[0], path = parts.Length > 1 ? parts[1] : null, arg = parts.Length > 2 ? parts[2] : null;
        if (cmd == "quit") return false;
        if (cmd == "frames") { Engine.RunFrames(int.Parse(path)); return true; }
        if (cmd == "show") { Show(path, o); return true; }
        var go = FindPath(path);
        if (go == null) { o.WriteLine("no object " + path); return true; }
        var ev = new PointerEventData(EventSystem.current);
        switch (cmd)
        {
            case "click":
                ExecuteEvents.Execute(go, ev, ExecuteEvents.pointerDownHandler);
                ExecuteEvents.Execute(go, ev, ExecuteEvents.pointerUpHandler);
                ExecuteEvents.Execute(go, ev, ExecuteEvents.pointerClickHandler);
                break;
            case "down": ExecuteEvents.Execute(go, ev, ExecuteEvents.pointerDownHandler); break;
            case "up": ExecuteEvents.Execute(go, ev, ExecuteEvents.pointerUpHandler); break;
            case "enter": ExecuteEvents.Execute(go, ev, ExecuteEvents.pointerEnterHandler); break;
            case "type":
                var field = go.GetComponent<InputField>();
                field.text = arg ?? "";
                field.onEndEdit.Invoke(field.text);
                break;
            case "toggle": go.GetComponent<Toggle>().isOn = arg == "on"; break;
            case "slide": go.GetComponent<Slider>().value = float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture); break;
            default: o.WriteLine("unknown command " + cmd); return true;
        }
        Engine.Step();
        return true;
    }

    /// <summary>The object at a path from its root, found without creating anything.</summary>
    public static GameObject FindPath(string path)
    {
        if (string.IsNullOrEmpty(path)) return null;
        var names = path.Split('/');
        var t = Engine.Roots.Where(r => r.name == names[0]).Select(r => r.transform).FirstOrDefault();
        for (int i = 1; t != null && i < names.Length; i++)
        {
            Transform next = null;
            for (int c = 0; c < t.childCount && next == null; c++)
                if (t.GetChild(c).name == names[i]) next = t.GetChild(c);
            t = next;
        }
        return t == null ? null : t.gameObject;
    }

    /// <summary>Prints the active hierarchy with each Text's content: the screen.</summary>
    public static void Show(string path, TextWriter o)
    {
        var start = path == null ? Engine.Roots.ToList() : new[] { FindPath(path) }.Where(g => g != null).ToList();
        var sb = new StringBuilder();
        foreach (var r in start) Print(r.transform, 0, sb);
        o.Write(sb.ToString());
    }

    static void Print(Transform t, int depth, StringBuilder sb)
    {
        if (!t.gameObject.activeSelf) return;
        sb.Append(' ', depth * 2).Append(t.name);
        var text = t.GetComponents<Text>().FirstOrDefault();
        if (text != null && !string.IsNullOrEmpty(text.text)) sb.Append(": \"").Append(text.text.Replace("\n", "\\n")).Append('"');
        sb.AppendLine();
        for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), depth + 1, sb);
    }
}
