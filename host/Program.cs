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
    /// <summary>
    /// The game's assembly, loaded once by name; every lookup through T searches only this
    /// assembly.
    /// </summary>
    static readonly Assembly Game = Assembly.Load("Game");

    /// <summary>
    /// A missing type is reported on standard error and comes back null, so setup goes on.
    /// </summary>
    static Type T(string name)
    {
        var t = Game.GetType(name);
        if (t == null) Console.Error.WriteLine("host: no type " + name + " in the build");
        return t;
    }

    /// <summary>
    /// Missing types are dropped, so the root is still made with the components that were found.
    /// </summary>
    static SceneRoot Root(string name, params string[] types) =>
        new SceneRoot(name, types.Select(T).Where(t => t != null).ToArray());

    /// <summary>Sets the data folders and registers the scenes that the code loads, in build order.</summary>
    public static void Setup(string dataFolder)
    {
        // The repository root locates the Resources folder; the data folder gets a StreamingAssets
        // folder made in advance.
        var repo = FindRepo();
        Engine.Reset();
        Engine.ResourcesFolder = Path.Combine(repo, "002_WelteRo", "Resources");
        Engine.DataFolder = dataFolder;
        Directory.CreateDirectory(Path.Combine(dataFolder, "StreamingAssets"));
        // Scenes are numbered in the order they are registered, so PreLoad is scene 0, the one
        // Main loads; each SceneRoot gives a root object's name and its component types.
        Engine.RegisterScene("PreLoad", Root("GamePreLoad", "GamePreLoad"), Root("GlobalObj", "Global", "NumList", "Core.Main"), new SceneRoot("SDKManager", T("SDK_WM"), typeof(cn.sharesdk.unity3d.ShareSDK), T("ShareManager"), T("SDKManager"), T("DonotDestroy")),
            new SceneRoot("UGUIManager", typeof(RectTransform), typeof(Camera), typeof(DRAVOLIN.UI.UGUIManager), T("DonotDestroy")) { Inside = new[] { ". _Pannels=Panel0,Panel1,Panel2,Panel3 orthographic=true orthographicSize=360" } }); // the kept UI root: frames, and game scenes' objects, go on its panels
        Engine.RegisterScene("Login", Root("Canvas_main"), Root("PlayMovie", "PlayMovie")); // loaded again by change account: the kept roots above are made once
        Engine.RegisterScene("Lobby", new SceneRoot("Canvas_Lobby") { Inside = new[] { "Panel/Panel_Main/Center/Panel_Game Elem_PannelGame m_GameListParent=Panel/Panel_Main/Center/Panel_Game/GameList",
            "Panel/Panel_Main/Top/Face Elem_PlayerFace UnityEngine.UI.Button m_OnClick=Panel/Panel_Main/Top/Face:OnBnClickFace" } });
        Engine.RegisterScene("DaDaA", new SceneRoot("Main Camera", typeof(Camera)), Root("DaASceneCtrl", "DaASceneCtrl"));
        Engine.RegisterScene("Scene_GDY", new SceneRoot("Canvas_Sk") { Inside = new[] { "BottomModule/BtnList/Trustee UnityEngine.UI.Button m_OnClick=.:ClickTrustee" } }, Root("FinshCanvas"), Root("TopCanvas"));
        Engine.RegisterScene("Fishing", new SceneRoot("WelteRoScene", T("WelteRo.WelteRoScene")) { Inside = new[] { "_fishingTank/Top UnityEngine.BoxCollider", "_fishingTank/Right UnityEngine.BoxCollider",
            "_fishingTank/Bottom UnityEngine.BoxCollider", "_fishingTank/Left UnityEngine.BoxCollider", "_fishingTank _Sides=_fishingTank/Top,_fishingTank/Right,_fishingTank/Bottom,_fishingTank/Left _cam=_cam2DWorld", "_cam2DWorld orthographic=true orthographicSize=360" } }, Root("FishingInitNewUI", "FishingInitNewUI"), new SceneRoot("FishingBarrageManager", T("FishingBarrageManager")) { Inside = new[] { ". _defaultFontSize=30 minFontSize=20 maxFontSize=40" } },
            Root("WelteRoSendNetMsgCtrler", "WelteRo.WelteRoSendNetMsgCtrler"), Root("FishCombinedContainerNoCombine", "WelteRo.FishCombinedContainerNoCombine"), new SceneRoot("Main Camera", typeof(Camera)) { Inside = new[] { ". localPosition=0;0;-100" } });
        // Layers 10 to 13 get their names, so lookups by these layer names resolve.
        LayerMask.DefineLayer(10, "Fish"); LayerMask.DefineLayer(11, "Bullet"); LayerMask.DefineLayer(12, "FishSprite"); LayerMask.DefineLayer(13, "AutoAimFish");
        // After every scene load the object named Main Camera gets the MainCamera tag, which
        // Unity's Camera.main looks for.
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += (s, m) => { var c = GameObject.Find("Main Camera"); if (c != null) c.tag = "MainCamera"; };
    }

    /// <summary>
    /// Searches upward from the program's folder, the working folder and this source file's folder,
    /// filled in at compile time, for a folder holding 002_WelteRo, with the working folder as
    /// fallback.
    /// </summary>
    static string FindRepo([System.Runtime.CompilerServices.CallerFilePath] string me = "")
    {
        foreach (var start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory(), Path.GetDirectoryName(me) })
            for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "002_WelteRo"))) return d.FullName;
        return Directory.GetCurrentDirectory();
    }

    public static int Main(string[] args)
    {
        // GAME_DATA sets the data folder; otherwise it is .gamedata under the working folder.
        var data = Environment.GetEnvironmentVariable("GAME_DATA") ?? Path.Combine(Directory.GetCurrentDirectory(), ".gamedata");
        Setup(data);
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        // Commands come from the file named by the first argument, else from redirected standard
        // input; an interactive console gives no input.
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.IsInputRedirected ? Console.In : null;
        bool any = false;
        string line;
        // Typed from stdin, the frames go on while the next line is awaited, as Unity's loop never waits for the player (a table's
        // deal and turns run on the server's clock); a file's lines run back to back.
        var typed = new System.Collections.Concurrent.BlockingCollection<string>();
        // A background thread moves stdin lines into typed and marks it complete at the end of
        // input, so the process can exit while that thread still waits on a read.
        if (args.Length == 0 && input != null) new System.Threading.Thread(() => { string l; while ((l = input.ReadLine()) != null) typed.Add(l); typed.CompleteAdding(); }) { IsBackground = true }.Start();
        while (input != null && (args.Length > 0 ? (line = input.ReadLine()) != null : Next(typed, out line)))
        {
            // Blank lines and lines starting with # are skipped and do not count as commands.
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            any = true;
            // A quit, whether typed or requested by the game, ends the program at once with code
            // 0.
            if (!Run(line, Console.Out)) return 0;
        }
        // With no command at all, five seconds run and then the whole screen is printed.
        if (!any) { Engine.RunSeconds(5); Show(null, Console.Out); }
        return 0;
    }

    /// <summary>The next typed line, running a frame while none has come; false at the input's end.</summary>
    static bool Next(System.Collections.Concurrent.BlockingCollection<string> typed, out string line)
    {
        // Queued lines are taken before the end of input is checked, so lines typed just before
        // the end still run; while waiting, one frame runs per try.
        while (!typed.TryTake(out line, 0)) { if (typed.IsCompleted || Engine.QuitRequested) return false; Engine.RunFrames(1); }
        return true;
    }

    /// <summary>Runs one typed command; false on quit, the typed one or the code's own (Application.Quit).</summary>
    public static bool Run(string line, TextWriter o) => Command(line, o) && !Engine.QuitRequested;

    static bool Command(string line, TextWriter o)
    {
        // At most three parts: the command, a path and the rest, so 'type Login/Name hello world'
        // gives the arg 'hello world'.
        var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string cmd = parts[0], path = parts.Length > 1 ? parts[1] : null, arg = parts.Length > 2 ? parts[2] : null;
        // For these commands a third part means the path has spaces: 'click Canvas/My Button'
        // makes the path 'Canvas/My Button'.
        if (cmd is "click" or "down" or "up" or "enter" or "show" or "link" && arg != null) { path = line.Trim().Substring(cmd.Length).Trim(); arg = null; } // paths (and links) with spaces
        if (cmd == "quit") return false;
        if (cmd == "frames") { Engine.RunFrames(int.Parse(path)); return true; }
        if (cmd == "show") { Show(path, o); return true; }
        // Each input-like command is followed by one Engine.Step, so its effect is processed
        // before the next line.
        if (cmd is "pause" or "resume") { Engine.ApplicationPause(cmd == "pause"); Engine.Step(); return true; }
        // The key name is matched ignoring case, so 'escape' gives KeyCode.Escape; an unknown name
        // throws.
        if (cmd == "key") { Input.SetKeyDown(Enum.Parse<KeyCode>(path, true)); Engine.Step(); return true; }
        // Coordinates are parsed with the invariant culture, so a dot is always the decimal point.
        if (cmd == "mouse") { Input.mousePosition = new Vector3(float.Parse(path, System.Globalization.CultureInfo.InvariantCulture), float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture), 0); Engine.Step(); return true; }
        if (cmd == "link") { GameObject.Find("SDKManager").SendMessage("WMCallBack", path); Engine.Step(); return true; } // the phone's link SDK delivers a link
        var go = FindPath(path);
        // A missing object is reported and the run goes on.
        if (go == null) { o.WriteLine("no object " + path); return true; }
        var ev = new PointerEventData(EventSystem.current);
        switch (cmd)
        {
            case "click":
                // A click sends pointer down, then up, then click, in the order a real tap
                // produces them.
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
                // onEndEdit is raised as if editing had finished; a missing text leaves the field
                // empty.
                field.onEndEdit.Invoke(field.text);
                break;
            // Only 'on' checks the toggle; any other word clears it.
            case "toggle": go.GetComponent<Toggle>().isOn = arg == "on"; break;
            case "slide": go.GetComponent<Slider>().value = float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture); break;
            // An unknown command is reported and runs no step.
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
        // Only direct children are searched at each level, inactive ones included.
        for (int i = 1; t != null && i < names.Length; i++)
        {
            Transform next = null;
            string name = names[i]; int k = 1, hash = name.LastIndexOf('#'); // "name#2": the second child of that name
            // 'Item#2' picks the second child named Item; a # at the start, or a non-number after
            // it, keeps the name whole with k at 1.
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out k)) name = name.Substring(0, hash); else k = 1;
            for (int c = 0; c < t.childCount && next == null; c++)
                if (t.GetChild(c).name == name && --k == 0) next = t.GetChild(c);
            t = next;
        }
        return t == null ? null : t.gameObject;
    }

    /// <summary>Prints the active hierarchy with each Text's content: the screen.</summary>
    public static void Show(string path, TextWriter o)
    {
        // With no path every root is printed; a path that is not found prints nothing.
        var start = path == null ? Engine.Roots.ToList() : new[] { FindPath(path) }.Where(g => g != null).ToList();
        var sb = new StringBuilder();
        foreach (var r in start) Print(r.transform, 0, sb);
        o.Write(sb.ToString());
    }

    static void Print(Transform t, int depth, StringBuilder sb)
    {
        // An inactive object is skipped together with all its children.
        if (!t.gameObject.activeSelf) return;
        sb.Append(' ', depth * 2).Append(t.name);
        // Only the first Text on an object is shown, in quotes with newlines written as \n, as in
        // Title: "Hi", indented two spaces per level.
        var text = t.GetComponents<Text>().FirstOrDefault();
        if (text != null && !string.IsNullOrEmpty(text.text)) sb.Append(": \"").Append(text.text.Replace("\n", "\\n")).Append('"');
        sb.AppendLine();
        for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), depth + 1, sb);
    }
}
