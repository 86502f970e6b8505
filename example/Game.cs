// The engine's part, as far as the game's scripts need it: loads scenes, sends Awake, Start,
// Update and OnTriggerEnter to the scripts, and runs the typed commands.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.PostProcessing;

public class Game
{
    /// <summary>
    /// One frame stands for 20 ms, so 50 frames make one second and 300 frames make 6 s.
    /// </summary>
    public const float DeltaTime = 0.02f;
    /// <summary>
    /// Private message methods such as Awake or Update are found through NonPublic. DeclaredOnly
    /// limits the search to methods the script's own class declares, so a method inherited from a
    /// base class is not called.
    /// </summary>
    const BindingFlags ScriptMethods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    /// <summary>
    /// These button names are accepted by the key command, along with the KeyCode names.
    /// </summary>
    static readonly string[] Buttons = { "Right", "Left", "Fire1" };
    /// <summary>
    /// PropertyToID gives one id per name for the whole process, so this id matches the one a
    /// script uses to set the value.
    /// </summary>
    static readonly int MotionAmount = Shader.PropertyToID("_MotionAmount");

    /// <summary>
    /// Holds the scripts that have already had Start. HashSet.Add returns true only the first time,
    /// which lets Frames start each script once. The set is emptied on each load.
    /// </summary>
    readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
    public string SceneName { get; private set; }
    public MaterialFactory Factory { get; private set; }

    public Game(string scene)
    {
        // This is set before Load, so any Awake run while the scene is built already reads the
        // frame time.
        Time.deltaTime = DeltaTime;
        Load(scene);
    }

    /// <summary>
    /// Inactive objects are searched too; the result is the first object made with that name, or
    /// null.
    /// </summary>
    public static GameObject Find(string name) => GameObject.scene.FirstOrDefault(g => g.name == name);

    /// <summary>Drops the loaded scene, disposing its materials, and builds the one named.</summary>
    public void Load(string name)
    {
        // An unknown name prints a message and leaves the current scene untouched.
        if (!Scenes.All.TryGetValue(name, out var build))
        {
            Console.WriteLine($"scene {name} is not in the build");
            return;
        }
        // ToList takes a copy because Destroy removes each object from GameObject.scene. Children
        // already destroyed with their parent are skipped when reached, since Destroy returns
        // early for a dead object.
        foreach (var go in GameObject.scene.ToList())
            UnityEngine.Object.Destroy(go);
        // Factory is null on the first load; disposing it destroys the old scene's materials.
        Factory?.Dispose();
        Factory = new MaterialFactory();
        started.Clear();
        SceneName = name;
        // The builder gets this game so it can reach Factory.
        build(this);
        Console.WriteLine($"scene {name} loaded");
    }

    /// <summary>Adds a script as the scene file would: its serialized fields set, then Awake.</summary>
    public static T Add<T>(GameObject go, object fields = null) where T : Component, new()
    {
        var script = go.AddComponent<T>();
        // Each property of the anonymous object sets the field of the same name on T, public or
        // private. A name with no such field makes GetField return null, and SetValue then throws.
        // With fields null, nothing is set.
        foreach (var field in fields?.GetType().GetProperties() ?? new PropertyInfo[0])
            typeof(T).GetField(field.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, field.GetValue(fields));
        // Awake comes after the fields are set, so it sees the scene's values.
        Call(script, "Awake", ScriptMethods);
        return script;
    }

    /// <summary>Calls a method of the script, if it has one; an exception is logged, as the engine does.</summary>
    static bool Call(Component script, string method, BindingFlags flags, params object[] args)
    {
        // Looking a method up by name alone throws AmbiguousMatchException if the class has
        // overloads of that name.
        var m = script.GetType().GetMethod(method, flags);
        if (m == null) return false;
        // Invoke wraps the script's own exception in TargetInvocationException. It is logged and
        // true is still returned, so one failing script stops neither the frame nor the other
        // scripts.
        try { m.Invoke(script, args); }
        catch (TargetInvocationException e) { Console.WriteLine($"{e.InnerException.GetType().Name} in {script.GetType().Name}.{method}: {e.InnerException.Message}"); }
        return true;
    }

    /// <summary>
    /// The list is a copy, so components added or destroyed during a call do not disturb a loop
    /// over it.
    /// </summary>
    static IEnumerable<MonoBehaviour> Scripts(GameObject go) => go.GetComponents().OfType<MonoBehaviour>().ToList();

    public void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            // Scripts are gathered once per frame from active objects. An object made during this
            // frame's calls gets its first Start on the next frame.
            var scripts = GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(Scripts).ToList();
            // started.Add runs as each script is reached, so every script gets Start once, and all
            // new scripts start before any Update of the frame.
            foreach (var script in scripts.Where(started.Add))
                Call(script, "Start", ScriptMethods);
            // The bool conversion skips scripts destroyed by an earlier Start or Update in the
            // same frame.
            foreach (var script in scripts.Where(s => s))
                Call(script, "Update", ScriptMethods);
            // A load asked for during the frame runs after every Update; the frames left in count
            // then run in the new scene.
            LoadAsked();
        }
    }

    void LoadAsked()
    {
        var name = Application.levelToLoad;
        // Clearing comes before Load, so a LoadLevel called by an Awake while the new scene is
        // built is kept for the next check instead of being wiped.
        Application.levelToLoad = null;
        if (name != null) Load(name);
    }

    public void Execute(string line)
    {
        // A blank line gives no words and does nothing.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // This is the rest of the line after the command word, trimmed: "key  Right " gives
        // "Right".
        var argument = line.Trim().Substring(words[0].Length).Trim();
        // A count that is not a whole number falls through to "not a command".
        if (words[0] == "frames" && int.TryParse(argument, out var count)) Frames(count);
        else if (words[0] == "key" && (Enum.GetNames<KeyCode>().Contains(argument) || Buttons.Contains(argument))) Input.held.Add(argument);
        else if (words[0] == "release" && words.Length == 2) Input.held.Remove(argument);
        else if (words[0] == "mouse" && words.Length == 3 && float.TryParse(words[1], out var x) && float.TryParse(words[2], out var y))
        {
            // The axes keep these values for all later frames until another mouse command.
            Input.axes["Mouse X"] = x;
            Input.axes["Mouse Y"] = y;
        }
        else if (words[0] == "send" && words.Length == 3) Send(words[1], words[2]);
        else if (words[0] == "enter" && words.Length == 2) Enter(argument);
        else if (words[0] == "material" && argument != "") Material(argument);
        else if (line.Trim() == "show") Show();
        else Console.WriteLine($"not a command: {line}");
        // This check follows every command, so a scene asked for by send or enter loads at once,
        // without a frame.
        LoadAsked();
    }

    /// <summary>As a UI button's On Click does: calls the public method on the object's scripts.</summary>
    void Send(string objectName, string method)
    {
        // Only public methods declared by the script's class are called. ToList makes Call run on
        // every script before Contains looks for true; without it, Contains would stop at the
        // first script that had the method.
        var go = Find(objectName);
        if (go == null)
            Console.WriteLine($"no object named {objectName}");
        else if (!Scripts(go).Select(s => Call(s, method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)).ToList().Contains(true))
            Console.WriteLine($"{objectName} has no script with a public {method}");
    }

    /// <summary>The physics part: the sheep's trigger enters the first object tagged so.</summary>
    void Enter(string tag)
    {
        // Only active objects count. Prefabs are kept out of GameObject.scene, so only placed
        // copies match. The other object's Collider is passed, or null if it has none.
        var other = GameObject.scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        var sheep = Find("Sheep");
        if (other == null)
            Console.WriteLine($"no object tagged {tag}");
        else if (sheep == null)
            Console.WriteLine("no Sheep in this scene");
        else
            foreach (var script in Scripts(sheep))
                Call(script, "OnTriggerEnter", ScriptMethods, other.GetComponent<Collider>());
    }

    void Material(string shader)
    {
        // Factory.Get throws ArgumentException for a shader not in the build, and that message is
        // printed instead of the name.
        try { Console.WriteLine(Factory.Get(shader).name); }
        catch (ArgumentException e) { Console.WriteLine(e.Message); }
    }

    void Show()
    {
        Console.WriteLine($"scene {SceneName}");
        // Only root objects start a listing; each one prints its children below it, indented two
        // spaces per level.
        foreach (var go in GameObject.scene.Where(g => g.transform.parent == null))
            Show(go.transform, "");
    }

    void Show(Transform t, string indent)
    {
        var go = t.gameObject;
        var line = $"{indent}{go.name}{(go.tag == "Untagged" ? "" : " [" + go.tag + "]")} {(go.activeSelf ? "active" : "inactive")} position {t.position} euler {t.eulerAngles} scale {t.localScale}";
        var audio = go.GetComponent<AudioSource>();
        if (audio) line += $" audio {(audio.clip ? audio.clip.name : "none")}{(audio.isPlaying ? " playing" : "")}";
        var renderer = go.GetComponent<Renderer>();
        // GetFloat reads 0 when the value was never set.
        if (renderer && renderer.material) line += $" material {renderer.material.name} _MotionAmount {renderer.material.GetFloat(MotionAmount)}";
        Console.WriteLine(line);
        var children = Enumerable.Range(0, t.childCount).Select(t.GetChild).ToList();
        // More than 8 children are printed as counts by name, so a ground holding 10000 tiles
        // takes one line, such as "9 children: 5 Grass(Clone), 4 Tree(Clone)" for nine.
        if (children.Count > 8)
            Console.WriteLine($"{indent}  {children.Count} children: " + string.Join(", ", children.GroupBy(c => c.gameObject.name).Select(g => $"{g.Count()} {g.Key}")));
        else
            foreach (var child in children) Show(child, indent + "  ");
    }
}
