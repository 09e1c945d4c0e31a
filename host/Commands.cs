using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The player's side of the engine: each command line drives frames or input, or prints the screen.
public class Commands
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public bool HasQuit { get; private set; }

    public string Run(string line)
    {
        // Splitting on null breaks on any whitespace, and empty entries are dropped, so a blank or
        // all-space line gives no words and an empty reply.
        var words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return string.Empty;
        // Once quit, every non-blank command is refused. A blank line is still answered with
        // nothing, because that check comes first.
        if (HasQuit) return "the game has quit\n";
        // The rest of the line after the command word keeps its inner spaces, so "click Play
        // Button" names "Play Button".
        string rest = line.Trim().Substring(words[0].Length).Trim();
        try
        {
            // A missing argument throws IndexOutOfRangeException on words[1], and a bad number
            // throws FormatException or OverflowException. Both are caught below as a bad command.
            switch (words[0])
            {
                case "wait": EngineHost.Seconds(float.Parse(words[1], Inv)); return string.Empty;
                case "frames": EngineHost.Frames(int.Parse(words[1], Inv)); return string.Empty;
                case "click": return Click(rest);
                case "key": case "hold": case "release": return KeyCommand(words[0], words[1]);
                case "mouse": return Mouse(words);
                case "type": return Type(rest);
                case "pad": return Pad(words);
                case "pause-app": return AppPause(true);
                case "resume-app": return AppPause(false);
                case "scene": return LoadScene(rest);
                case "seed": UnityEngine.Random.InitState(int.Parse(words[1], Inv)); return string.Empty;
                case "show": return Show();
                case "quit": HasQuit = true; EngineHost.Quit(); return string.Empty;
                default: return "unknown command: " + words[0] + "\n";
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is OverflowException)
        {
            return "bad command: " + line.Trim() + " (" + e.Message + ")\n";
        }
        catch (Exception e)
        {
            EngineHost.Exceptions.Add(e);
            Debug.LogException(e);
            return "error: " + e.GetType().Name + ": " + e.Message + "\n";
        }
    }

    // key: down for one frame, then up; hold: down until release.
    static string KeyCommand(string command, string name)
    {
        // Enum.TryParse also accepts any numeric string as a KeyCode value, so digits-only names
        // are refused here. Names are matched case-insensitively.
        if (!Enum.TryParse(name, true, out KeyCode k) || int.TryParse(name, out _)) return "no key named " + name + "\n";
        // "key" costs two frames (down, then up); "hold" and "release" cost one frame each.
        if (command != "release") { Input.HostPress(k); EngineHost.Frame(); }
        if (command != "hold") { Input.HostRelease(k); EngineHost.Frame(); }
        return string.Empty;
    }

    string Click(string name)
    {
        // Buttons are searched first. A toggle is only looked for when no clickable button has the
        // name, and the first match in object order wins.
        var button = Clickable<Button>().FirstOrDefault(b => b.gameObject.name == name);
        var toggle = button == null ? Clickable<Toggle>().FirstOrDefault(t => t.gameObject.name == name) : null;
        if (button == null && toggle == null) return "no button named " + name + " can be clicked\n";
        try
        {
            // The handler is invoked directly, not through pointer events. Setting isOn on a
            // toggle raises its onValueChanged.
            if (button != null) button.onClick.Invoke();
            else toggle.isOn = !toggle.isOn;
        }
        catch (Exception e)
        {
            // As the engine does with an exception thrown by a script: logged, and the game goes on.
            EngineHost.Exceptions.Add(e);
            Debug.LogException(e);
        }
        // A frame runs even when the handler threw.
        EngineHost.Frame();
        return string.Empty;
    }

    static string LoadScene(string name)
    {
        try { SceneManager.LoadScene(name); }
        catch (ArgumentException) { return "no scene named " + name + "\n"; }
        // The frame lets the new scene take the place of the old one before the reply.
        EngineHost.Frame();
        return string.Empty;
    }

    string Mouse(string[] words)
    {
        // The position is set only when both coordinates are given, and it is set before the
        // action is checked. So "mouse foo 1 2" moves the pointer but runs no frame.
        if (words.Length >= 4) Input.HostMouse(new Vector3(float.Parse(words[2], Inv), float.Parse(words[3], Inv), 0));
        switch (words[1])
        {
            case "down": Input.HostPress(KeyCode.Mouse0); break;
            case "up": Input.HostRelease(KeyCode.Mouse0); break;
            case "move": break;
            default: return "bad command: mouse " + words[1] + "\n";
        }
        EngineHost.Frame();
        return string.Empty;
    }

    // The input field gets the text, then its edit ends (onEndEdit). The focused one is the selected one, or else
    // the one input field of the screen (a field is only on screen to take a name).
    string Type(string text)
    {
        // Disabled fields and fields under a zero scale are never typed into.
        var fields = Live<InputField>().Where(f => f.enabled && Visible(f.transform)).ToList();
        var field = fields.FirstOrDefault(f => EventSystem.current != null && EventSystem.current.currentSelectedGameObject == f.gameObject)
            ?? fields.FirstOrDefault();
        if (field == null) return "no input field to type into\n";
        // Text is set first so that onEndEdit sees the field already holding it.
        field.text = text;
        field.onEndEdit.Invoke(text);
        EngineHost.Frame();
        return string.Empty;
    }

    string Pad(string[] words)
    {
        // The player number is parsed before the action, so a bad number is a bad command. Any
        // word other than connect or disconnect is passed on as an action name.
        int player = int.Parse(words[1], Inv);
        switch (words[2])
        {
            case "connect": ReInput.HostConnectJoystick(player); break;
            case "disconnect": ReInput.HostDisconnectJoystick(player); break;
            default: ReInput.HostPressAction(player, words[2]); break;
        }
        EngineHost.Frame();
        return string.Empty;
    }

    // OnApplicationPause to every script of the active objects, between two frames, as the engine sends it.
    static string AppPause(bool paused)
    {
        // The list is copied first, so objects made or destroyed by a handler don't change the
        // walk. No frame runs.
        foreach (var go in EngineHost.Objects.Where(o => o != null && o.activeInHierarchy).ToList())
            foreach (var c in go.GetComponents<MonoBehaviour>())
                if (c != null) EngineHost.Send(c, "OnApplicationPause", paused);
        return string.Empty;
    }

    // The screen: the scene, the time scale, the visible texts under their screens, what can be clicked (and the
    // selected button), the GUILayout labels, the balls and the points.
    public string Show()
    {
        var sb = new StringBuilder();
        sb.Append("scene: ").Append(EngineHost.SceneName).Append('\n');
        sb.Append("timeScale: ").Append(Num(Time.timeScale)).Append('\n');

        var groups = new List<(string screen, List<string> lines)>();
        foreach (var go in Objects())
        {
            string text = null;
            var t = go.GetComponent<Text>();
            // A uGUI Text on the object wins over a TextMesh on the same object.
            if (t != null && t.enabled) text = t.text;
            var tm = go.GetComponent<TextMesh>();
            if (text == null && tm != null)
            {
                var r = go.GetComponent<Renderer>();
                // A TextMesh counts when its object has no Renderer, or an enabled one.
                if (r == null || r.enabled) text = tm.text;
            }
            if (string.IsNullOrEmpty(text) || !Visible(go.transform)) continue;
            string screen = ScreenOf(go.transform);
            // Groups keep the order in which their screen first appears. A missing group is the
            // default tuple, whose list is null.
            var group = groups.FirstOrDefault(g => g.screen == screen);
            if (group.lines == null) groups.Add(group = (screen, new List<string>()));
            // Line breaks become " / ", so each entry stays on one line.
            group.lines.Add(go.name + ": " + text.Replace("\r", "").Replace("\n", " / "));
        }
        foreach (var (screen, lines) in groups)
        {
            sb.Append('[').Append(screen).Append("]\n");
            foreach (var l in lines) sb.Append("  ").Append(l).Append('\n');
        }

        sb.Append("buttons:");
        foreach (var b in Clickable<Button>()) sb.Append(' ').Append(b.gameObject.name).Append(',');
        // Drops the last comma. With no buttons the line ends at ':' and is left as it is.
        if (sb[sb.Length - 1] == ',') sb.Length--;
        sb.Append('\n');
        var toggles = Clickable<Toggle>().ToList();
        if (toggles.Count > 0)
            sb.Append("toggles: ").Append(string.Join(", ", toggles.Select(t => t.gameObject.name + (t.isOn ? " on" : " off")))).Append('\n');
        var events = EventSystem.current;
        if (events != null && events.currentSelectedGameObject != null)
            sb.Append("selected: ").Append(events.currentSelectedGameObject.name).Append('\n');
        if (GUILayout.Labels.Count > 0)
        {
            sb.Append("labels:\n");
            foreach (var l in GUILayout.Labels) sb.Append("  ").Append(l.Replace("\r", "").Replace("\n", " / ")).Append('\n');
        }
        foreach (var ball in Live<KeepItRollingPlayer>())
        {
            var n = ball.GetComponent<PlayerName>();
            var body = ball.GetComponent<Rigidbody2D>();
            var tokens = ball.GetComponent<TokenBank>();
            Vector3 p = ball.transform.position;
            Vector2 v = body != null ? body.velocity : Vector2.zero;
            // The PlayerName is used when it is set, or else the object's name.
            sb.Append("ball ").Append(n != null && !string.IsNullOrEmpty(n.MyName) ? n.MyName : ball.gameObject.name)
              .Append(": position (").Append(Num(p.x)).Append(", ").Append(Num(p.y))
              .Append(") velocity (").Append(Num(v.x)).Append(", ").Append(Num(v.y)).Append(')');
            if (tokens != null) sb.Append(" tokens ").Append(tokens.CurrentTokens);
            sb.Append('\n');
        }
        var points = Live<PointsAccumulator>().FirstOrDefault();
        // The cast truncates, so 12.9 points print as 12.
        if (points != null) sb.Append("points: ").Append((int)points.Points).Append('\n');
        return sb.ToString();
    }

    /// <summary>
    /// Up to two decimals with a dot: 3.14159 gives "3.14", 2.0 gives "2", 1.5 gives "1.5".
    /// </summary>
    static string Num(float f) => f.ToString("0.##", Inv);

    /// <summary>
    /// Destroyed (null) and inactive objects are left out.
    /// </summary>
    static IEnumerable<GameObject> Objects() => EngineHost.Objects.Where(o => o != null && o.activeInHierarchy);

    /// <summary>
    /// Only the first component of type T on each object is taken.
    /// </summary>
    static IEnumerable<T> Live<T>() where T : Component =>
        Objects().Select(o => o.GetComponent<T>()).Where(c => c != null);

    // Buttons (and toggles) that a player can press: on an active, visible object, enabled and interactable.
    static IEnumerable<T> Clickable<T>() where T : Selectable =>
        Live<T>().Where(s => s.enabled && s.interactable && Visible(s.transform));

    // Visible: no object up the chain is scaled to nothing (hidden screens are scaled to zero).
    static bool Visible(Transform t)
    {
        // An x or y scale of exactly zero anywhere up the chain hides the object. Z and negative
        // scales don't.
        for (; t != null; t = t.parent)
            if (t.localScale.x == 0 || t.localScale.y == 0) return false;
        return true;
    }

    // The nearest screen (AbstractGUIScreen) up the chain, or else the root object.
    static string ScreenOf(Transform t)
    {
        // root ends as the topmost ancestor when no screen is found.
        var root = t;
        for (; t != null; t = t.parent)
        {
            if (t.GetComponent<AbstractGUIScreen>() != null) return t.gameObject.name;
            root = t;
        }
        return root.gameObject.name;
    }
}
