using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using EngineHost;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: loads the first scene, keeps PlayerPrefs in a file, and runs frames, input and
/// the SDK's answers as typed commands, printing what the engine prints.
/// </summary>
public static class Program
{
    const string PrefsFile = "PlayerPrefs.txt";

    public static void Main(string[] args)
    {
        if (File.Exists(PrefsFile))
        {
            // Lines without exactly one '=' are skipped, and a later duplicate key overwrites an
            // earlier one. A value that is not an integer throws here, outside the command loop's
            // catch, and stops startup.
            foreach (string[] pair in File.ReadAllLines(PrefsFile).Select(l => l.Split('=')).Where(p => p.Length == 2))
            {
                Engine.Prefs[pair[0]] = int.Parse(pair[1]);
            }
        }
        // Rewrites the whole file on every change, in the same KEY=VALUE form that is read above.
        Engine.PrefsChanged = () => File.WriteAllLines(PrefsFile, Engine.Prefs.Select(p => p.Key + "=" + p.Value));
        Engine.Output = Console.WriteLine;
        Scenes.Register();
        Load(args.Length > 0 ? args[0] : "Main_Menu");
        string line;
        // ReadLine returns null at end of input, which ends the loop just as a quit request does.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            try
            {
                // At most four words. The fourth keeps its inner spaces, so "send" text and
                // "click" arguments may contain spaces.
                Run(line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                // Only malformed commands (bad number, unknown name, missing word) are reported
                // and skipped. Any other exception ends the program.
                Console.WriteLine("Bad command: " + e.Message);
            }
        }
    }

    static void Run(string[] words)
    {
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "wait":
                // Invariant culture, so "0.5" parses whatever the machine's locale is.
                Engine.RunSeconds(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "click":
                Click(words[1], words.Length > 2 ? string.Join(" ", words.Skip(2)) : null);
                break;
            case "key":
                Engine.PressKey(Enum.Parse<KeyCode>(words[1]));
                break;
            case "axis":
                Engine.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "send":
                GameObject receiver = GameObject.Find(words[1]);
                if (receiver == null)
                {
                    Console.WriteLine("No active object " + words[1]);
                    break;
                }
                receiver.SendMessage(words[2], words.Length > 3 ? words[3] : null);
                break;
            case "load":
                Load(words[1]);
                break;
            case "show":
                Show(string.Join(" ", words.Skip(1)));
                break;
            case "prefs":
                Console.WriteLine(words[1] + "=" + PlayerPrefs.GetInt(words[1]));
                break;
            default:
                Console.WriteLine("Commands: wait SECONDS | click TYPE.METHOD [ARG] | key KEYCODE | axis NAME VALUE"
                    + " | send OBJECT METHOD [TEXT] | load SCENE | show NAME | prefs KEY");
                break;
        }
    }

    /// <summary>
    /// Loads a scene and runs its first frame, whose Start calls come before any input, as in Unity.
    /// </summary>
    public static void Load(string sceneName)
    {
        Engine.LoadScene(sceneName);
        Engine.RunFrame();
    }

    /// <summary>
    /// What a UI button's On Click does: the public method on the first active component of the type.
    /// </summary>
    static void Click(string target, string argument)
    {
        string[] parts = target.Split('.');
        // Types come only from the assembly holding LevelManage. Type and method are checked
        // before the object, so a misspelt name is reported even when nothing is active.
        Type type = typeof(LevelManage).Assembly.GetType(parts[0]) ?? throw new ArgumentException("no type " + parts[0]);
        UnityEngine.Object component = Engine.FindObjectOfType(type);
        MethodInfo method = type.GetMethod(parts[1]) ?? throw new ArgumentException("no public method " + target);
        if (component == null)
        {
            Console.WriteLine("No active " + parts[0]);
            return;
        }
        // An argument that parses as an int is passed as an int; otherwise it goes as the string,
        // or null when absent.
        Engine.Call(component, method.Name, int.TryParse(argument, out int number) ? number : argument);
    }

    static void Show(string name)
    {
        // Searches every object, inactive ones included, unlike GameObject.Find in "send".
        GameObject go = Engine.Objects.FirstOrDefault(o => o.name == name);
        if (go == null)
        {
            Console.WriteLine("No object " + name);
            return;
        }
        string text = name + ": active=" + go.activeInHierarchy;
        Text label = go.GetComponent<Text>();
        Image image = go.GetComponent<Image>();
        if (label != null)
        {
            text += " text=\"" + label.text + "\"";
        }
        if (image != null)
        {
            // Invariant formatting with three decimals, so a fill of 0.3 prints as 0.300.
            text += FormattableString.Invariant($" fill={image.fillAmount:F3} color={image.color}");
        }
        Console.WriteLine(text + " position=" + go.transform.position + " rotation=" + go.transform.rotation);
    }
}
