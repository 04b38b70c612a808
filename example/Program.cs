using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does the engine's part for one level: builds the scene, then reads commands, one a line, and
/// passes on frames, clicks, contacts and callbacks as SendMessage, inspector edits and moves.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Level.Build(args.Length > 0 ? args[0] : "GameMaster");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                Console.WriteLine((e.InnerException ?? e).Message);
            }
            Console.WriteLine("time {0:0.00} timeScale {1} score {2}", Time.time, Time.timeScale, ScoreManager.Instance ? ScoreManager.Instance.score : 0);
        }
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "frames":
                for (int i = int.Parse(words[1]); i > 0; i--)
                {
                    Host.Frame(1 / 60f);
                }
                break;
            case "send":
                Find(words[1]).SendMessage(words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
                break;
            case "set":
                var component = Part(Find(words[1]), words[2]);
                var field = component.GetType().GetField(words[3]) ?? throw new ArgumentException("no field " + words[3]);
                field.SetValue(component, Convert.ChangeType(words[4], field.FieldType, CultureInfo.InvariantCulture));
                break;
            case "move":
                Find(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
                break;
            case "show":
                Show(Find(words[1]));
                break;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
    }

    static GameObject Find(string name)
    {
        return Host.Objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);
    }

    static Component Part(GameObject owner, string type)
    {
        return owner.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == type) ?? throw new ArgumentException("no component " + type);
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static void Show(GameObject shown)
    {
        Console.WriteLine("{0} active {1} position {2}{3}", shown.name, shown.activeSelf, shown.transform.position, shown.dontDestroyOnLoad ? " kept on load" : "");
        for (int i = 0; i < shown.transform.childCount; i++)
        {
            var child = shown.transform.GetChild(i);
            Console.WriteLine("  child {0} active {1} localPosition {2}", child.name, child.gameObject.activeSelf, child.localPosition);
        }
        foreach (var component in shown.GetComponents<Component>())
        {
            var type = component.GetType();
            var values = type.GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + "=" + Text(f.GetValue(component)))
                .Concat(type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(p => p.Name + "=" + Text(p.GetValue(component))));
            Console.WriteLine("  {0}: {1}", type.Name, string.Join(" ", values));
        }
    }

    static string Text(object value)
    {
        if (value == null)
        {
            return "null";
        }
        if (value is UnityEngine.Object)
        {
            return ((UnityEngine.Object)value).name;
        }
        if (value is IEnumerable && !(value is string))
        {
            return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Text)) + "]";
        }
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
