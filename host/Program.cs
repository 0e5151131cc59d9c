/*
 * The start: plays the Unity player's part. It registers the scenes, loads the first one, runs
 * the frame loop and then takes commands from standard input, one a line (see README).
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Slash.Unity.DataBind.Core.Data;
using SolbeTro;

public static class Program
{
    public static void Main(string[] args)
    {
        string project = FindProject();
        string persistent = Environment.GetEnvironmentVariable("GAME_DATA")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".runner-game");
        Application.logMessageReceived += (text, trace, type) => Console.WriteLine(type == LogType.Log ? text : type + ": " + text + (type == LogType.Exception ? " " + (trace.Split('\n').FirstOrDefault(l => l.Contains("/src/")) ?? trace.Split('\n')[0]).Trim() : ""));
        Scenes.Register(project, persistent);
        SceneManager.Load("Loading");
        Engine.Wait(5);
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            try { Run(line.Trim()); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
    }

    static string FindProject()
    {
        string dir = AppContext.BaseDirectory;
        while (dir != null && !File.Exists(Path.Combine(dir, "src", "Game.csproj"))) dir = Path.GetDirectoryName(dir);
        return dir ?? Directory.GetCurrentDirectory();
    }

    /// <summary>One command of the host's input.</summary>
    public static void Run(string line)
    {
        string[] words = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "frames": Engine.Frames(int.Parse(arg)); break;
            case "wait": Engine.Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
            case "click": EventSystem.Tap(Existing(arg)); Engine.Frames(2); break;
            case "command": Command(arg); Engine.Frames(2); break;
            case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); Engine.Frames(2); break;
            case "type": Type(arg); Engine.Frames(2); break;
            case "touch": Touch(arg, "OnTriggerEnter"); Engine.Frames(2); break;
            case "leave": Touch(arg, "OnTriggerExit"); Engine.Frames(2); break;
            case "show": Console.WriteLine(Show(arg)); break;
            case "quit": Application.Quit(); break;
            default: Console.WriteLine("commands: frames N, wait S, click PATH, command PATH [ARG], type PATH TEXT, key KEY, touch PATH [PATH], leave PATH [PATH], show PATH, quit"); break;
        }
    }

    static GameObject Existing(string path)
    {
        GameObject go = Scenes.Find(path);
        if (go == null) throw new ArgumentException("no object at " + path);
        return go;
    }

    /// <summary>A context path from ContextMgr's fields, or from the context held by a shown object of that first name.</summary>
    static object Resolve(string path)
    {
        object value = Context.Resolve(ContextMgr.Instance, path);
        if (value != null) return value;
        string[] parts = path.Split(new[] { '.' }, 2);
        var holder = UnityEngine.Object.FindObjectsOfType<Slash.Unity.DataBind.Core.Presentation.ContextHolder>().FirstOrDefault(h => h.name == parts[0] && h.Context != null);
        return holder == null ? null : parts.Length == 1 ? holder.Context : Context.Resolve(holder.Context, parts[1]);
    }

    /// <summary>A Data Bind command: the method at PATH on a context (see Resolve), with an optional argument.</summary>
    static void Command(string arg)
    {
        string[] parts = arg.Split(new[] { ' ' }, 2);
        string path = parts[0];
        int dot = path.LastIndexOf('.');
        Scenes.Call(Resolve(path.Substring(0, dot)), path.Substring(dot + 1), parts.Length > 1 ? (Func<Type, object>)(type => Argument(parts[1], type)) : null);
    }

    /// <summary>A command's argument as the bound value would come: text, the number the method takes, or the context at a path.</summary>
    static object Argument(string text, Type type)
    {
        if (type == typeof(object)) return text;
        if (type.IsPrimitive || type == typeof(string)) return Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
        return Resolve(text);
    }

    /// <summary>Text typed into the input field at PATH (the field's text, then the end of the edit), or a slider moved to a value.</summary>
    static void Type(string arg)
    {
        string[] parts = arg.Split(new[] { ' ' }, 2);
        string text = parts.Length > 1 ? parts[1] : "";
        GameObject go = Existing(parts[0]);
        var slider = go.GetComponent<Slider>();
        if (slider != null) { slider.value = float.Parse(text, System.Globalization.CultureInfo.InvariantCulture); return; }
        var field = go.GetComponent<InputField>();
        field.text = text;
        field.onEndEdit.Invoke(field.text);
    }

    /// <summary>"PATH": the role meets (or leaves) the object; "PATH PATH": the two objects meet (or part).</summary>
    static void Touch(string arg, string message)
    {
        GameObject one = Scenes.Find(arg);
        if (one != null) { Touch(one, message); return; }
        string[] paths = arg.Split(new[] { ' ' }, 2);
        Touch(Existing(paths[0]), Existing(paths.Length > 1 ? paths[1] : ""), message);
    }

    /// <summary>The role's colliders meet the object (or, with OnTriggerExit, leave it).</summary>
    public static void Touch(GameObject go, string message = "OnTriggerEnter") { Touch(RoleController.Instance.gameObject, go, message); }

    /// <summary>Two objects meet (or part), as physics would tell it: each trigger script on one side (the object and below it)
    /// hears of the other's collider.</summary>
    public static void Touch(GameObject a, GameObject b, string message = "OnTriggerEnter")
    {
        Collider colA = a.GetComponentInChildren<Collider>() ?? a.AddComponent<BoxCollider>();
        Collider colB = b.GetComponentInChildren<Collider>() ?? b.AddComponent<BoxCollider>();
        foreach (var script in a.GetComponentsInChildren<MonoBehaviour>().Reverse())
            Engine.CallMessage(script, message, colB, true);
        foreach (var script in b.GetComponentsInChildren<MonoBehaviour>().Reverse())
            Engine.CallMessage(script, message, colA, true);
    }

    /// <summary>What a binding at PATH shows (a context value), or the text of the widget at PATH.</summary>
    public static string Show(string path)
    {
        object value = Resolve(path);
        if (value == null)
        {
            var go = Scenes.Find(path);
            var text = go == null ? null : go.GetComponent<Text>();
            value = text != null ? text.text : go != null ? (object)(go.activeInHierarchy ? "shown" : "hidden") : null;
        }
        return value == null ? "(none)" : value.ToString();
    }
}
