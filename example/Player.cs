/*
 * Drives the built scenes from text commands: Main starts the menu scene, reads one command a line
 * from standard input and prints what Do returns, until a quit is requested or input ends. Targets
 * are found by walking active objects depth first from the roots, so on repeated names the first
 * in that order wins.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads "Menu", runs the player loop and does the player's commands, one a line:
/// show, click NAME, type NAME TEXT, slide NAME VALUE, key KEYCODE, wait SECONDS, quit.
/// </summary>
public static class Player
{
    public static void Main()
    {
        Start();
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
            Console.Write(Do(line));
        // When input ends without a quit, one is still done.
        if (!Host.QuitRequested) Do("quit");
    }

    public static void Start()
    {
        Shared.Register();
        Host.LoadLevel("Menu");
        Host.Frame();
    }

    /// <summary>Does one command, then lets one frame pass; returns what the command prints.</summary>
    public static string Do(string line)
    {
        line = line.Trim();
        int space = line.IndexOf(' ');
        string verb = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
        string answer = string.Empty;
        switch (verb)
        {
            case "": return string.Empty;
            case "show": answer = Show(); break;
            case "click": answer = Click(rest); break;
            case "type":
            case "slide":
                answer = Set(verb, rest);
                break;
            case "key":
                KeyCode key;
                if (Enum.TryParse(rest, true, out key)) Input.Release(key);
                else answer = "no key " + rest + "\n";
                break;
            case "wait":
                float seconds;
                // Read in the invariant culture, so 0.5 is half a second whatever the locale; wait
                // and quit return before the frame below.
                if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) Host.Run(seconds);
                else answer = "wait takes seconds\n";
                return answer;
            case "quit":
                Application.Quit();
                return answer;
            default: return "commands: show, click NAME, type NAME TEXT, slide NAME VALUE, key KEYCODE, wait SECONDS, quit\n";
        }
        // One frame after show, click, type, slide and key lets the scene react before the next
        // command.
        Host.Frame();
        return answer;
    }

    private static IEnumerable<GameObject> Active()
    {
        // Roots go on reversed and children last to first, so the walk pops in scene order; an
        // inactive object is skipped with its whole subtree, which is never pushed.
        var stack = new Stack<GameObject>(Host.Roots().Reverse());
        while (stack.Count > 0)
        {
            GameObject go = stack.Pop();
            if (!go.activeInHierarchy) continue;
            yield return go;
            for (int i = go.transform.childCount - 1; i >= 0; i--) stack.Push(go.transform.GetChild(i).gameObject);
        }
    }

    private static bool Clickable(GameObject go)
    {
        // A Button decides alone: a disabled or non-interactable one is not clickable even with
        // other pointer handlers on the object.
        Button b = go.GetComponent<Button>();
        if (b != null) return b.enabled && b.interactable;
        return go.GetComponent<IPointerClickHandler>() != null || go.GetComponent<IPointerDownHandler>() != null;
    }

    /// <summary>The active texts (name: text), then the things one can click, a name once with its count.</summary>
    public static string Show()
    {
        var output = new StringWriter();
        output.WriteLine("== " + Host.LoadedLevel + " ==");
        List<GameObject> active = Active().ToList();
        foreach (GameObject go in active)
        {
            Text text = go.GetComponent<Text>();
            // Texts print only when enabled and not empty, input fields even when empty; slider
            // values keep up to two decimals, so 0.333 prints 0.33.
            if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) output.WriteLine(go.name + ": " + text.text);
            InputField field = go.GetComponent<InputField>();
            if (field != null) output.WriteLine(go.name + ": [" + field.text + "]");
            Slider slider = go.GetComponent<Slider>();
            if (slider != null) output.WriteLine(go.name + ": " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
        }
        // Names group in order of first appearance; three active objects named Close print once as
        // [Close] x3.
        var clickable = active.Where(Clickable).GroupBy(go => go.name)
            .Select(g => "[" + g.Key + "]" + (g.Count() > 1 ? " x" + g.Count() : string.Empty));
        output.WriteLine("click: " + string.Join(" ", clickable));
        return output.ToString();
    }

    private static GameObject Find(string name)
    {
        return Active().FirstOrDefault(go => go.name == name);
    }

    /// <summary>The object's Button, else its pointer handlers, hit at the middle of its rectangle.</summary>
    public static string Click(string name)
    {
        GameObject go = Find(name);
        if (go == null) return "nothing active is named " + name + "\n";
        Button button = go.GetComponent<Button>();
        if (button != null)
        {
            if (!button.enabled || !button.interactable) return name + " can't be clicked now\n";
            button.onClick.Invoke();
            return string.Empty;
        }
        // Without a Button, every pointer-down handler gets the event before any click handler.
        var data = new PointerEventData(EventSystem.current) { position = ((RectTransform)go.transform).WorldCenter() };
        foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
        foreach (IPointerClickHandler h in go.GetComponents<IPointerClickHandler>()) h.OnPointerClick(data);
        return string.Empty;
    }

    private static string Set(string verb, string rest)
    {
        GameObject target = null;
        string value = null;
        // The longest active name that, with a space, starts the rest wins: for type Virus name
        // field Flu the field beats the window Virus name and the value is Flu.
        foreach (GameObject go in Active())
            if (rest.StartsWith(go.name + " ", StringComparison.Ordinal) && (target == null || go.name.Length > target.name.Length))
            {
                target = go;
                value = rest.Substring(go.name.Length + 1);
            }
        if (target == null) return "nothing active is named so\n";
        if (verb == "type")
        {
            InputField field = target.GetComponent<InputField>();
            if (field == null) return target.name + " takes no text\n";
            field.text = value;
            // Setting text does not end an edit, so onEndEdit is invoked by hand.
            field.onEndEdit.Invoke(value);
            return string.Empty;
        }
        Slider slider = target.GetComponent<Slider>();
        float number;
        if (slider == null || !float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return target.name + " takes no number\n";
        slider.value = number;
        return string.Empty;
    }
}
