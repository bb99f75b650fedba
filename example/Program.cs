// The host's part, in place of the Unity player: it loads the scene (a GameObject with the game's
// GameManager), runs frames, turns each typed command into a call, a tap or a wait, and prints the screen.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Assembly game = typeof(GameManager).Assembly;
Host.NewScene();
new GameObject("GameManager").AddComponent<GameManager>();
Host.Frame(0);
Print();
for (string line; (line = Console.ReadLine()) != null;)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0 || words[0].StartsWith("#"))
    {
        continue;
    }
    try
    {
        if (words[0] == "call")
        {
            Call(game.GetType(words[1]) ?? throw new Exception("unknown type " + words[1]), words[2], words[3..]);
        }
        else if (words[0] == "tap")
        {
            Host.Tap(float.Parse(words[1]), float.Parse(words[2]));
        }
        else if (words[0] == "wait")
        {
            for (float t = float.Parse(words[1]); t > 0; t -= 0.1f)
            {
                Host.Frame(Math.Min(t, 0.1f));
            }
        }
        else
        {
            throw new Exception("unknown command " + words[0]);
        }
        Print();
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + (e.InnerException ?? e).Message);
    }
}

// The target is the shown object of that type, else the type's static Instance.
void Call(Type type, string name, string[] args)
{
    MethodInfo method = type.GetMethods().FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length)
        ?? throw new Exception("unknown method " + name);
    if (method.IsGenericMethod)
    {
        method = method.MakeGenericMethod(game.GetType(args[0]));
    }
    object target = method.IsStatic ? null : Shown(type) ?? type.GetField("Instance")?.GetValue(null);
    method.Invoke(target, method.GetParameters().Select((p, i) => Arg(p.ParameterType, args[i])).ToArray());
}

object Arg(Type type, string word)
{
    if (type == typeof(Action))
    {
        return (Action)(() => Console.WriteLine("callback"));
    }
    return type.IsEnum ? Enum.Parse(type, word) : type.IsSubclassOf(typeof(Component)) ? Shown(type) : Convert.ChangeType(word, type);
}

Component Shown(Type type)
{
    return Host.All.LastOrDefault(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy);
}

// A line for each shown object of the game but the managers, with its public fields.
void Print()
{
    foreach (Component c in Host.All.Where(c => c.GetType().Assembly == game && c.gameObject.activeInHierarchy && c.gameObject != GameManager.Instance.gameObject))
    {
        Console.WriteLine(c.GetType().Name + Fields(c));
    }
    Console.WriteLine();
}

string Fields(object o)
{
    return string.Concat(o.GetType().GetFields().Where(f => f.DeclaringType.Assembly == game && !f.IsStatic).Select(f => " " + f.Name + "=" + Show(f.GetValue(o))));
}

// A Text as its text, any other part as on or off, and where it was moved, turned, scaled or faded.
string Show(object value)
{
    GameObject go = value is Component c ? c.gameObject : value as GameObject;
    if (go == null)
    {
        return value is Array a ? "[" + string.Join(",", a.Cast<object>().Select(Show)) + "]"
            : value is IllustrationImage ? "{" + Fields(value).Trim() + "}" : value?.ToString();
    }
    if (!go.activeInHierarchy || value is Text)
    {
        return go.activeInHierarchy ? "\"" + ((Text)value).text + "\"" : "off";
    }
    RectTransform t = (RectTransform)go.transform;
    string at = $"({t.position.x + t.anchoredPosition.x}, {t.position.y})/angle {t.localEulerAngles.z:0}/scale {t.localScale.x:0.##}/alpha {go.GetComponent<Graphic>().color.a:0.##}";
    return at == "(640, 360)/angle 0/scale 1/alpha 1" ? "on" : "on" + at;
}
