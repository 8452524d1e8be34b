// The host: plays Unity's part for the game in a console. It builds each scene's root objects,
// runs frames, and takes typed commands (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    /// <summary>
    /// Registers the scene hook before the first LoadScene, runs one frame before any command is
    /// read, then runs one command per input line.
    /// </summary>
    static void Main(string[] args)
    {
        // GAME_SAVE_DIR wins when set; otherwise a "save" folder is resolved against the working
        // directory into an absolute path.
        UnityEngine.Application.persistentDataPath = Environment.GetEnvironmentVariable("GAME_SAVE_DIR") ?? System.IO.Path.GetFullPath("save");
        // Subscribed before LoadScene so the first scene is built too; each later load builds that
        // scene's roots by name.
        SceneManager.sceneLoaded += (scene, mode) => Scenes.Build(scene.name);
        SceneManager.LoadScene("MainScene");
        EngineLoop.Frame();
        string line;
        // Reading ends at end of input (ReadLine gives null) or once a quit has been requested,
        // for example by the quit command.
        while (!UnityEngine.Application.isQuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped without an echo or a frame.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            // An error ends only its own command. The inner exception's message is shown when
            // there is one, because methods called through MethodInfo.Invoke have their exceptions
            // wrapped in TargetInvocationException.
            try { Commands.Run(line); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
        }
        // Quit is requested at end of input only if no quit was requested already.
        if (!UnityEngine.Application.isQuitRequested) UnityEngine.Application.Quit();
    }
}

public static class Scenes
{
    // A scene is its root objects: the UI root with one layer per PanelLayerType and the wait
    // panel; GameScene also holds the racers.
    public static void Build(string name)
    {
        GameObject root = new GameObject("UIRoot");
        // The root stays inactive until layerList and waitPanel are set and, in GameScene, the
        // racers exist. It is activated last.
        root.SetActive(false);
        List<Transform> layers = new List<Transform>();
        // There is one child per PanelLayerType value, in Enum.GetValues order (ascending
        // underlying value), so layerList[i] matches the i-th value.
        foreach (PanelLayerType layer in Enum.GetValues(typeof(PanelLayerType)))
        {
            GameObject go = new GameObject(layer.ToString());
            go.transform.SetParent(root.transform);
            layers.Add(go.transform);
        }
        GameObject waitPanel = new GameObject("waitPanel");
        waitPanel.transform.SetParent(root.transform);
        waitPanel.SetActive(false);
        GameUIManager manager = root.AddComponent<GameUIManager>();
        manager.layerList = layers.ToArray();
        manager.waitPanel = waitPanel;
        if (name == "GameScene") Race.Build();
        root.SetActive(true);
    }
}

static class Commands
{
    public static void Run(string line)
    {
        // From Main the line is trimmed and non-empty, so parts[0] exists.
        string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string[] rest = parts.Skip(1).ToArray();
        // tick, quit, show and unknown commands return at once. The other commands fall through to
        // one Frame so their effect is processed.
        switch (parts[0])
        {
            // Seconds are parsed with the invariant culture, so "tick 0.5" means half a second.
            case "tick": EngineLoop.Run(float.Parse(rest[0], CultureInfo.InvariantCulture)); return;
            case "click": Click(rest[0], rest.Skip(1).ToArray()); break;
            // Words after the message name are rejoined with single spaces into one string
            // argument. With none, "" is still passed. A missing object makes Find return null,
            // which ends as an error line.
            case "send": GameObject.Find(rest[0]).SendMessage(rest[1], string.Join(" ", rest.Skip(2))); break;
            case "call": CallStatic(rest[0], rest.Skip(1).ToArray()); break;
            // The key must be a KeyCode member name; Enum.Parse<T>(string) matches
            // case-sensitively.
            case "key": Input.PressKey(Enum.Parse<KeyCode>(rest[0])); break;
            case "pause": EngineLoop.SendToAll("OnApplicationPause", true); break;
            case "resume": EngineLoop.SendToAll("OnApplicationPause", false); break;
            case "quit": UnityEngine.Application.Quit(); return;
            case "show": Screen.Print(); return;
            default: Console.WriteLine("unknown command: " + parts[0]); return;
        }
        EngineLoop.Frame();
    }

    // TYPE[#N].METHOD: the N-th (1-based) live, active component of that type.
    static void Click(string target, string[] args)
    {
        // The split is at the last dot, so "A.B.Panel.Close" gives type "A.B.Panel" and method
        // "Close". A target with no dot throws in Substring.
        int dot = target.LastIndexOf('.');
        string typeName = target.Substring(0, dot), method = target.Substring(dot + 1);
        int index = 1;
        int hash = typeName.IndexOf('#');
        // For example, "RankItem#3.OnClick" gives type RankItem and index 3; without # the index
        // stays 1.
        if (hash >= 0)
        {
            index = int.Parse(typeName.Substring(hash + 1));
            typeName = typeName.Substring(0, hash);
        }
        Type type = FindType(typeName);
        List<Component> found = new List<Component>();
        foreach (GameObject go in EngineLoop.RootObjects)
            if (go.activeInHierarchy) found.AddRange(go.GetComponentsInChildren(type));
        // For example, with two matches and index 3, the error is "no active RankItem #3".
        if (found.Count < index) throw new Exception("no active " + typeName + (index > 1 ? " #" + index : ""));
        Invoke(type, found[index - 1], method, args);
    }

    static void CallStatic(string target, string[] args)
    {
        int dot = target.LastIndexOf('.');
        Invoke(FindType(target.Substring(0, dot)), null, target.Substring(dot + 1), args);
    }

    static void Invoke(Type type, object instance, string name, string[] args)
    {
        BindingFlags flags = BindingFlags.Public | (instance == null ? BindingFlags.Static : BindingFlags.Instance);
        // Picks the first public method with that name whose required parameters number at most
        // args.Length and whose total is at least args.Length. For example, with one argument,
        // M(int a, bool b = false) fits but M(int a, int b) does not. Among several that fit,
        // whichever GetMethods lists first wins.
        MethodInfo method = type.GetMethods(flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Count(p => !p.HasDefaultValue) <= args.Length && m.GetParameters().Length >= args.Length)
            ?? throw new Exception("no method " + type.Name + "." + name + " taking " + args.Length + " arguments");
        ParameterInfo[] ps = method.GetParameters();
        object[] values = new object[ps.Length];
        for (int i = 0; i < ps.Length; i++)
            values[i] = i < args.Length ? Convert(args[i], ps[i].ParameterType) : ps[i].DefaultValue;
        object result = method.Invoke(instance, values);
        // A non-void result is printed after "= "; a null result prints as "= " alone.
        if (method.ReturnType != typeof(void)) Console.WriteLine("= " + result);
    }

    static object Convert(string text, Type type)
    {
        if (type.IsEnum) return Enum.Parse(type, text);
        if (type == typeof(string)) return text;
        // Event data and the like: a new object, as the event system would hand in.
        if (!typeof(IConvertible).IsAssignableFrom(type))
        {
            ConstructorInfo ctor = type.GetConstructors()[0];
            return ctor.Invoke(ctor.GetParameters().Select(p => p.HasDefaultValue ? p.DefaultValue : null).ToArray());
        }
        // Other values use the invariant culture, so "1.5" converts to 1.5 and "true" to a bool.
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static Type FindType(string name)
    {
        // The first type across all loaded assemblies whose full or simple name matches is
        // returned, so a simple name can hit a same-named type elsewhere.
        foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            foreach (Type type in assembly.GetTypes())
                if (type.FullName == name || type.Name == name) return type;
        throw new Exception("no type " + name);
    }
}

static class Screen
{
    // The active UI tree: each object with a visible text or image, indented by depth.
    public static void Print()
    {
        foreach (GameObject go in EngineLoop.RootObjects)
            if (go.activeSelf) Console.Write(Print(go.transform, 0));
    }

    static string Print(Transform t, int depth)
    {
        string own = Describe(t.gameObject), children = "";
        // The blank holders that the loader makes around a field's object are left out.
        bool holder = own == null && t.name.EndsWith("Holder");
        foreach (Transform child in t)
            if (child.gameObject.activeSelf) children += Print(child, holder ? depth : depth + 1);
        // A text-less object is dropped when it is a holder, or when nothing below it printed and
        // it is a root or has children. A text-less childless object below the root still prints
        // its name, for example an empty button.
        if (holder || (own == null && children == "" && (depth == 0 || t.childCount > 0))) return children;
        return new string(' ', depth * 2) + t.name + (own == null ? "" : ": " + own) + "\n" + children;
    }

    static string Describe(GameObject go)
    {
        List<string> parts = new List<string>();
        foreach (Component c in go.GetComponents<Component>())
        {
            // Texts have newlines flattened to spaces. An image below full fill adds two decimals,
            // for example "[bar 0.25]".
            if (c is TMPro.TMP_Text tmp && !string.IsNullOrEmpty(tmp.text)) parts.Add("\"" + tmp.text.Replace("\n", " ") + "\"");
            else if (c is UnityEngine.UI.Text text && !string.IsNullOrEmpty(text.text)) parts.Add("\"" + text.text.Replace("\n", " ") + "\"");
            else if (c is UnityEngine.UI.Image image && image.sprite != null) parts.Add("[" + image.sprite.name + (image.fillAmount < 1 ? " " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "") + "]");
        }
        return parts.Count == 0 ? null : string.Join(" ", parts);
    }
}

public static class Race
{
    // The race world outside this fragment: the player and eight bots (nine racers, as WinPanel's
    // rows expect) on a track whose finish is 1000 m away. The host moves them with its commands.
    public static void Build()
    {
        // Player comes first, then Bot1 to Bot8, each with aiName equal to its object name.
        // StartLevel(1000) runs after all nine racers exist.
        new GameObject("Player").AddComponent<Telretor.Entities.Player>();
        for (int i = 1; i <= 8; i++)
            new GameObject("Bot" + i).AddComponent<Telretor.Entities.Character>().aiName = "Bot" + i;
        Telretor.Application.Managers.LevelsManager.StartLevel(1000);
    }
}
