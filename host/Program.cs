/*
 * The start: plays the Unity player's part. It registers the scenes, loads the first one, runs
 * the frame loop and then takes commands from standard input, one a line (see README).
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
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
            case "touch": Touch(Existing(arg)); Engine.Frames(2); break;
            case "show": Console.WriteLine(Show(arg)); break;
            case "quit": Application.Quit(); break;
            default: Console.WriteLine("commands: frames N, wait S, click PATH, command PATH [ARG], key KEY, touch PATH, show PATH, quit"); break;
        }
    }

    static GameObject Existing(string path)
    {
        GameObject go = Scenes.Find(path);
        if (go == null) throw new ArgumentException("no object at " + path);
        return go;
    }

    /// <summary>A Data Bind command: the method at PATH on the contexts of ContextMgr, with an optional argument.</summary>
    static void Command(string arg)
    {
        string[] parts = arg.Split(new[] { ' ' }, 2);
        string path = parts[0];
        int dot = path.LastIndexOf('.');
        object target = Context.Resolve(ContextMgr.Instance, path.Substring(0, dot));
        MethodInfo method = target.GetType().GetMethods().First(m => m.Name == path.Substring(dot + 1));
        object[] values = method.GetParameters().Select((p, i) =>
            parts.Length > 1 && i == 0 ? Argument(parts[1], p.ParameterType) : p.HasDefaultValue ? p.DefaultValue : null).ToArray();
        try { method.Invoke(target, values); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
    }

    /// <summary>A command's argument as the bound value would come: text, or the number the method takes.</summary>
    static object Argument(string text, Type type)
    {
        if (type == typeof(object)) return text;
        return Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>The role's colliders meet the object: each trigger script on the role and below it hears of it.</summary>
    public static void Touch(GameObject go)
    {
        Collider col = go.GetComponentInChildren<Collider>() ?? go.AddComponent<BoxCollider>();
        foreach (var script in RoleController.Instance.GetComponentsInChildren<MonoBehaviour>().Reverse())
            Engine.CallMessage(script, "OnTriggerEnter", col, true);
    }

    /// <summary>What a binding at PATH shows (a context value), or the text of the widget at PATH.</summary>
    public static string Show(string path)
    {
        object value = Context.Resolve(ContextMgr.Instance, path);
        if (value == null)
        {
            var go = Scenes.Find(path);
            var text = go == null ? null : go.GetComponent<Text>();
            value = text != null ? text.text : go != null ? (object)(go.activeInHierarchy ? "shown" : "hidden") : null;
        }
        return value == null ? "(none)" : value.ToString();
    }
}
