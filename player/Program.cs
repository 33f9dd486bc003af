using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: builds the scene, then reads one command a line from standard input and prints the
/// texts that changed, the sounds played, the addresses opened and any exception a script threw.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Console.WriteLine(Commands.Start());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string output = Commands.Execute(line);
            if (output.Length > 0) Console.WriteLine(output);
            if (Engine.QuitCalled) break;
        }
    }
}

/// <summary>The player's commands: wait, tap, key, click, focus and quit, in game time.</summary>
public static class Commands
{
    /// <summary>Seconds of game time a frame lasts.</summary>
    public const float Step = 0.05f;
    public const string Usage = "usage: wait S, tap X Y, key NAME, click TYPE.METHOD [ARG], focus false|true, quit";
    static readonly Dictionary<Component, string> shown = new Dictionary<Component, string>();
    static readonly Dictionary<AudioSource, int> heard = new Dictionary<AudioSource, int>();
    static int errorsShown, urlsShown;

    /// <summary>Builds the scene and runs its first frame.</summary>
    public static string Start()
    {
        shown.Clear();
        heard.Clear();
        errorsShown = Engine.Errors.Count;
        Engine.OpenedUrls.Clear();
        urlsShown = 0;
        Engine.QuitCalled = false;
        Scene.Build(0);
        Engine.Frame(Step);
        return Changes();
    }

    public static string Execute(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string rest = words.Length > 1 ? words[1].Trim() : "";
        try
        {
            switch (words[0])
            {
                case "wait":
                    Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture), Step);
                    break;
                case "tap":
                    string[] xy = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    Engine.Touch(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
                    Engine.Frame(Step);
                    break;
                case "key":
                    Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), rest));
                    Engine.Frame(Step);
                    break;
                case "click":
                    string refused = Click(rest);
                    if (refused != null) return refused;
                    Engine.Frame(Step);
                    break;
                case "focus":
                    // The game is left (false) or reopened (true), as a phone tells every script.
                    Engine.Broadcast("OnApplicationFocus", bool.Parse(rest));
                    Engine.Frame(Step);
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    return Usage;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is InvalidCastException
            || e is OverflowException || e is TargetParameterCountException || e is InvalidOperationException)
        {
            // A command the player mistyped (a missing or wrong number, an argument a method does not take).
            return Usage;
        }
        // Application.Quit, from the quit command or the game's own Escape, ends the game as the engine does.
        if (Engine.QuitCalled) Engine.Broadcast("OnApplicationQuit");
        return Changes();
    }

    /// <summary>A UI control calls TYPE.METHOD, or TYPE#N.METHOD on the Nth (from 0) of a script the scene holds many of.</summary>
    static string Click(string target)
    {
        string[] parts = target.Split(' ', 2);
        int dot = parts[0].LastIndexOf('.');
        if (dot < 0) return "click TYPE.METHOD [ARG]";
        string typeName = parts[0].Substring(0, dot), methodName = parts[0].Substring(dot + 1);
        int index = 0;
        if (typeName.Contains('#'))
        {
            index = int.Parse(typeName.Substring(typeName.IndexOf('#') + 1));
            typeName = typeName.Substring(0, typeName.IndexOf('#'));
        }
        if (typeName == "Extras_Manager" && methodName.StartsWith("unlock")) return "refused: " + methodName + " grants a purchase; no store is here";
        // A skin is worn only through Game_Controller.get*Skin, which checks it is owned; these switches check nothing.
        if (typeName == "Extras_Manager" && methodName.StartsWith("activate") && methodName != "activateNoSkin") return "refused: " + methodName + " wears a skin without its purchase; no store is here";
        if (typeName == "Contract_Controller" && methodName.StartsWith("contract") && methodName.EndsWith("CompleteAD")) return "refused: " + methodName + " rewards a watched ad; no ads are here";
        Type type = typeof(Game_Controller).Assembly.GetType(typeName);
        if (type == null) return "no script " + typeName;
        Component[] found = Engine.FindAll<Component>().Where(c => c.GetType() == type).ToArray();
        if (index >= found.Length) return "the scene holds no " + typeName + "#" + index;
        if (!found[index].gameObject.activeInHierarchy) return "not shown: " + typeName + "#" + index;
        MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public).Where(m => m.Name == methodName)
            .OrderBy(m => m.GetParameters().Length == (parts.Length > 1 ? 1 : 0) ? 0 : 1).FirstOrDefault();
        if (method == null) return "no public method " + typeName + "." + methodName;
        string button;
        if (Scene.Buttons.TryGetValue(typeName + "." + methodName, out button))
        {
            object control = type.GetField(button).GetValue(found[index]);
            if (control is Button && !((Button)control).interactable) return "not interactable: " + typeName + "." + button;
            if (!(control is Component ? ((Component)control).gameObject : (GameObject)control).activeInHierarchy) return "not shown: " + typeName + "." + button;
        }
        if (Scene.Covers.TryGetValue(typeName + "." + methodName, out button))
        {
            Image cover = (Image)type.GetField(button).GetValue(found[index]);
            if (cover.enabled && cover.gameObject.activeInHierarchy) return "covered: " + typeName + "." + button;
        }
        bool ticked;
        string field;
        try
        {
            if (parts.Length > 1 && bool.TryParse(parts[1].Trim(), out ticked) && method.GetParameters().Length == 1 && method.GetParameters()[0].ParameterType == typeof(Toggle))
            {
                // A toggle the script listens to: ticking it calls the method through the listener.
                Toggles(found[index]).First(t => t.onValueChanged.listenerCount > 0).isOn = ticked;
            }
            else if (parts.Length > 1 && bool.TryParse(parts[1].Trim(), out ticked) && method.GetParameters().Length == 0)
            {
                // A toggle whose scene listener is this method: it changes, then calls it.
                Toggles(found[index]).First(t => t.onValueChanged.listenerCount == 0).SetIsOnWithoutNotify(ticked);
                method.Invoke(found[index], null);
            }
            else if (parts.Length > 1 && method.GetParameters().Length == 0 && Scene.InputFields.TryGetValue(typeName + "." + methodName, out field))
            {
                // An input field whose end of editing calls this method: the text is typed, then it is called.
                InputField input = (InputField)type.GetField(field).GetValue(found[index]);
                input.text = parts[1].Trim();
                method.Invoke(found[index], null);
            }
            else
            {
                object[] args = parts.Length > 1 ? new[] { Argument(parts[1].Trim(), method.GetParameters()[0].ParameterType) } : new object[0];
                method.Invoke(found[index], args);
            }
        }
        catch (TargetInvocationException e)
        {
            Engine.Errors.Add(e.InnerException);
        }
        return null;
    }

    static IEnumerable<Toggle> Toggles(Component script)
    {
        return script.GetType().GetFields().Where(f => f.FieldType == typeof(Toggle)).Select(f => (Toggle)f.GetValue(script));
    }

    static object Argument(string text, Type type)
    {
        if (type == typeof(string)) return text;
        if (type.IsEnum) return Enum.Parse(type, text);
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>Every Text and TextMesh whose text changed since the last command, the new sounds, addresses and exceptions.</summary>
    public static string Changes()
    {
        List<string> lines = new List<string>();
        foreach (Component c in Engine.FindAll<Component>())
        {
            string text = c is Text ? ((Text)c).text : c is TextMesh ? ((TextMesh)c).text : null;
            if (text == null) continue;
            string before;
            if (shown.TryGetValue(c, out before) ? before != text : text.Length > 0) lines.Add(c.gameObject.name + ": " + text);
            shown[c] = text;
        }
        foreach (AudioSource source in Engine.FindAll<AudioSource>())
        {
            int count;
            heard.TryGetValue(source, out count);
            foreach (AudioClip clip in source.played.Skip(count)) if (clip != null) lines.Add("sound: " + clip.name);
            heard[source] = source.played.Count;
        }
        for (; urlsShown < Engine.OpenedUrls.Count; urlsShown++) lines.Add("opened: " + Engine.OpenedUrls[urlsShown]);
        for (; errorsShown < Engine.Errors.Count; errorsShown++)
        {
            Exception e = Engine.Errors[errorsShown];
            string where = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
            lines.Add("exception: " + e.GetType().Name + ": " + e.Message + " " + where);
        }
        return string.Join("\n", lines);
    }
}
