// The start: plays Unity's part. It registers the scenes, loads Main_Menu, then reads one command a line and steps frames.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Scenes must be registered before Host.Start can load Main_Menu, and the first Step lets that
    /// scene run before any command is read. The loop ends at the end of input, or as soon as a
    /// command such as clicking Exit leaves Host.Running false.
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        Host.Start("Main_Menu");
        Host.Step();
        string line;
        while (Host.Running && (line = Console.ReadLine()) != null) Console.Write(Run(line));
        // The end of input quits as Exit does.
        Application.Quit();
        Host.Step();
    }

    public static string Run(string line)
    {
        // RemoveEmptyEntries makes repeated spaces harmless and turns a blank line into an empty
        // array, which the null case below answers with no output.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // press and key break out to the single Step after the switch. axis, joystick and wait
            // return without it, so "axis Vertical 1" only sets input and a later wait moves time;
            // click steps inside Click.
            switch (words.FirstOrDefault())
            {
                case null: return "";
                case "press": Host.Press(words[1]); break;
                case "key": Host.PressKey(Enum.Parse<KeyCode>(words[1])); break;
                case "axis": Host.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture)); return "";
                // "joystick Xbox Pad" sets one name, "Xbox Pad", and a bare "joystick" sets none.
                case "joystick": Host.SetJoysticks(words.Length > 1 ? new[] { string.Join(" ", words.Skip(1)) } : new string[0]); return "";
                case "wait": Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); return "";
                case "click": return Click(words[1], words.Length > 2 ? int.Parse(words[2]) : 0);
                case "look": return words.Length > 1 ? Look(string.Join(" ", words.Skip(1))) : Look();
                default: return $"unknown command: {words[0]}\n";
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            // A missing word, a bad number or an unknown KeyCode name (Enum.Parse throws
            // ArgumentException) all give this usage text; other exceptions pass up to the caller.
            return "usage: press <button> | key <key> | axis <name> <value> | joystick [name] | wait <seconds> | click <control> [n] | look [name]\n";
        }
        Host.Step();
        return "";
    }

    // A click reaches a control only where no canvas group above it blocks interaction, as in Unity's UI.
    static string Click(string name, int argument)
    {
        if (!Scenes.Controls.TryGetValue(name, out var control)) return $"no control named {name} here\n";
        for (Transform t = control.control.transform; t != null; t = t.parent)
        {
            if (t.GetComponent<CanvasGroup>() is CanvasGroup group && !group.interactable) return $"{name} is not interactable\n";
        }
        control.click(argument);
        Host.Step();
        return "";
    }

    static string Look()
    {
        var text = new StringBuilder($"scene {SceneManager.GetActiveScene().name}, time scale {Time.timeScale}, cursor {(Cursor.visible ? "shown" : "hidden")}\n");
        foreach (GameObject root in Host.Roots) text.Append($"  {root.name}{(root.activeSelf ? "" : " (inactive)")}\n");
        return text.ToString();
    }

    static string Look(string name)
    {
        GameObject found = Scenes.Find(name);
        if (found == null) return $"nothing named {name}\n";
        var text = new StringBuilder();
        foreach (Transform t in Scenes.Tree(found.transform))
        {
            int depth = 0;
            // Counts parents up to the looked-at object, so a grandchild of it gets depth 2 and
            // four spaces of indent.
            for (Transform p = t; p != found.transform; p = p.parent) depth++;
            string indent = new string(' ', 2 * depth);
            text.Append($"{indent}{t.name} {(t.gameObject.activeSelf ? "active" : "inactive")} at {t.position}\n");
            foreach (Component c in t.gameObject.GetComponents<Component>().Where(c => !(c is Transform))) text.Append($"{indent}  - {c}\n");
        }
        return text.ToString();
    }
}
