// The start: does Unity's part for the game's scripts. It builds the scenes in code
// (Scenes.cs), loads scene 0, runs the frames and takes the player's taps and drags as
// typed commands, one a line: tap NAME, press X, release, wait SECONDS, show, quit.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // The value after --channel becomes the SDK channel; if the flag is missing or is the last
        // argument, the channel is empty. For args --channel x, at is 0 and the channel is x.
        int at = Array.IndexOf(args, "--channel");
        Start(at >= 0 && at + 1 < args.Length ? args[at + 1] : "");
        // The first screen is printed once, before any command is read.
        Console.Write(Show());
        // Reading stops at end of input or at a line that trims to quit. Each command's text is
        // written as returned, which is often empty.
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit") Console.Write(Command(line));
    }

    /// <summary>Starts the game as the phone does: scene 0, then on to Main.</summary>
    public static void Start(string channel)
    {
        PlayerLoop.Reset();
        Scenes.Add(channel);
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        // Runs one second of frames, longer than the 0.5 second WaitTime that Scenes.Loading gives
        // LoadScence.
        PlayerLoop.Run(1);
    }

    public static string Command(string line)
    {
        // The line splits into at most two parts, the command word and the rest, so tap keeps any
        // spaces in a name. A blank line yields no words, so FirstOrDefault gives null and case
        // null returns nothing.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1] : "";
        // With the invariant culture, 0.5 parses the same under any locale. The when guards below
        // test isNumber, so a bad number makes press and wait fall through to the not-a-number
        // case.
        bool isNumber = float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float number);
        switch (words.FirstOrDefault())
        {
            case "tap": return Tap(arg);
            // One frame runs after press or release, so the game sees the button change before the
            // next command.
            case "press" when isNumber: Input.Press(number); PlayerLoop.RunFrame(); return "";
            case "release": Input.Release(); PlayerLoop.RunFrame(); return "";
            case "wait" when isNumber: PlayerLoop.Run(number); return "";
            case "press": case "wait": return "not a number: " + line + "\n";
            case "show": return Show();
            case null: return "";
            default: return "unknown command: " + line + "\n";
        }
    }

    static GameObject[] Visible() => UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).ToArray();

    static string Tap(string name)
    {
        // When several objects share a name, the last match is tapped.
        GameObject go = Visible().LastOrDefault(g => g.name == name);
        if (go == null) return "nothing named " + name + " on the screen\n";
        // Pointer down and then pointer up reach every handler on the object. After that, the
        // button's click runs only if it is interactable, and 0.1 seconds of frames follow so its
        // effects show.
        foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(new PointerEventData());
        foreach (IPointerUpHandler h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(new PointerEventData());
        Button button = go.GetComponent<Button>();
        if (button && button.interactable) button.onClick.Invoke();
        PlayerLoop.Run(0.1f);
        return "";
    }

    /// <summary>The screen as text: open windows, words, buttons, level bar and truck.</summary>
    public static string Show()
    {
        var s = new StringBuilder();
        GameObject[] all = Visible();
        if (GameManager.Instance)
            s.AppendLine("windows: " + string.Join(", ", GameManager.Instance.windows.Where(w => w && w.gameObject.activeSelf).Select(w => w.windowsType)));
        // Texts named shadow are skipped, because Scenes gives them the same text as the label
        // they sit under.
        foreach (Text t in all.Select(g => g.GetComponent<Text>()).Where(t => t && t.text != "" && t.name != "shadow"))
            s.AppendLine("  " + t.name + ": " + t.text);
        s.AppendLine("buttons: " + string.Join(" ", all.Where(g => g.GetComponent<Button>() || g.GetComponent<anim_button>()).Select(g => g.name)));
        // Each level image prints [x] when its first child, the check mark, is active.
        if (scr_LevelBar.img_levelS != null && scr_LevelBar.img_levelS[0])
            s.AppendLine("level bar: " + string.Join(" ", scr_LevelBar.img_levelS.Select(i => i.transform.GetChild(0).gameObject.activeSelf ? "[x]" : "[ ]")));
        if (scr_Player.tr)
            s.AppendLine($"truck: x {scr_Player.tr.position.x:0.0}, z {scr_Player.tr.position.z:0.0}, stage {Math.Min(scr_Game.stageNow + 1, scr_Perm.i_stages)} of {scr_Perm.i_stages}");
        return s.ToString();
    }
}
