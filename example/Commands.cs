/*
 * Turns one typed line into an action on the running scene and a reply string. Do splits off the
 * first word and hands the rest to tap, drag, wait, focus, show or quit. Tap and Drag look objects
 * up by a path from a root with GameObject.Find, then go through the same Button listeners and
 * drag handlers that a player's input would reach. Tap, drag and focus each end with one 0.1 s
 * frame, wait runs several, and show only reads the hierarchy without moving time.
 */
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The engine's part, played from typed commands, one a line. Time passes only in frames of 0.1 s:
/// a tap, a drag or a focus change is followed by one frame, and wait runs as many as it asks for.
/// </summary>
public static class Commands
{
    public const float FrameTime = 0.1f;
    public const string Help = "commands: tap PATH | drag FROM > TO | wait SECONDS | focus on | focus off | show | quit";

    public static string Do(string line)
    {
        // Only the first space splits, so a path with spaces, such as "UI/Shop/Knife Shop", stays
        // whole in arg; an empty line gives "" here and falls to the default Help.
        var parts = line.Trim().Split(' ', 2);
        var arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "tap":
                return Tap(arg);
            case "drag":
                return Drag(arg);
            case "wait":
                return Wait(arg);
            // Focus with any argument other than on or off falls through to the default and
            // returns Help.
            case "focus" when arg == "on" || arg == "off":
                Engine.Focus(arg == "on");
                Engine.Frame(FrameTime);
                return "focus " + arg;
            case "show":
                return Show();
            case "quit":
                Engine.Quit();
                return "saved, bye";
            default:
                return Help;
        }
    }

    static string Tap(string path)
    {
        var go = GameObject.Find(path);
        // Every refusal returns before Engine.Frame, so a rejected command costs no game time.
        if (go == null) return "nothing active at " + path;
        var button = go.GetComponent<Button>();
        if (button == null) return path + " is not a button";
        if (!button.interactable) return path + " is disabled";
        button.onClick.Invoke();
        Engine.Frame(FrameTime);
        return "tapped " + path;
    }

    static string Drag(string arg)
    {
        // "A > " gives an empty TO, which means a drop on nothing; a line with no '>' or with two
        // of them is refused.
        var ends = arg.Split('>');
        if (ends.Length != 2) return "drag FROM > TO, with TO left empty to drop on nothing";
        string fromPath = ends[0].Trim(), toPath = ends[1].Trim();
        var from = GameObject.Find(fromPath);
        var to = toPath == "" ? null : GameObject.Find(toPath);
        if (from == null) return "nothing active at " + fromPath;
        if (toPath != "" && to == null) return "nothing active at " + toPath;
        // When both paths name the same object, the drag is refused before any handler runs.
        if (to == from) return "a knife can't be dropped on itself";
        if (!InputModule.Drag(from, to)) return "nothing to drag at " + fromPath;
        Engine.Frame(FrameTime);
        return "dragged " + fromPath + " > " + (to == null ? "nothing" : toPath);
    }

    static string Wait(string arg)
    {
        if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds) || seconds < FrameTime)
        {
            return "wait SECONDS, at least " + FrameTime;
        }
        // Rounded to whole frames, e.g. "wait 0.34" gives 3.4, so 3 frames, and the reply says
        // "waited 0.3 s"; the check above guarantees at least one frame.
        var frames = (int)Math.Round(seconds / FrameTime);
        for (int i = 0; i < frames; i++) Engine.Frame(FrameTime);
        return "waited " + (frames * FrameTime).ToString("0.0", CultureInfo.InvariantCulture) + " s";
    }

    /// <summary>Each active object by depth, with its Text, its Image's sprite, a black image and
    /// a disabled button marked; and the coins.</summary>
    static string Show()
    {
        var text = new StringBuilder("coins: " + Singleton<Wallet>.Instance.Money + "\n");
        foreach (var root in Engine.Roots) Show(root, 0, text);
        return text.ToString().TrimEnd();
    }

    static void Show(GameObject go, int depth, StringBuilder text)
    {
        // An inactive object hides its whole subtree, even children that are active themselves.
        if (!go.activeSelf) return;
        text.Append(' ', depth * 2).Append(go.name);
        var label = go.GetComponent<Text>();
        if (label != null) text.Append(" \"" + label.text + "\"");
        var image = go.GetComponent<Image>();
        if (image != null && image.sprite != null) text.Append(" [" + image.sprite.name + "]");
        // Alpha is not checked, so a fully transparent black image is still marked black.
        if (image != null && image.color.r == 0 && image.color.g == 0 && image.color.b == 0) text.Append(" (black)");
        var button = go.GetComponent<Button>();
        if (button != null && !button.interactable) text.Append(" (disabled)");
        text.Append('\n');
        for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, depth + 1, text);
    }
}
