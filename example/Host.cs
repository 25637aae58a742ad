// The command-line host: it does the engine's part for the game, as a phone would. It starts the
// stand-in's player (which runs the game's own start), reads one command a line and prints the
// screen after each. It does no work of the game's own.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// This text is returned for any unknown first word, including an empty line.
    /// </summary>
    private const string Help = "commands: tap NAME, type TEXT, key NAME, swipe left|right, touch NAME, wait SECONDS, fps N, quit";

    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        Start();
        Console.WriteLine(Show());
        string line;
        // The loop stops once Player.running is false or standard input ends, when ReadLine gives
        // null. In either case Player.Quit is called afterwards.
        while (Player.running && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Do(line));
        }
        Player.Quit();
    }

    /// <summary>Starts the player and lets the first half second pass.</summary>
    public static void Start()
    {
        Player.Start();
        // Half a second of play passes, so the first printed screen shows the state after the
        // opening frames.
        Player.Run(0.5f);
    }

    /// <summary>Runs one command; gives the screen after it, or why it was refused.</summary>
    public static string Do(string command)
    {
        // The command is split into at most two parts, the command word and the rest. Example:
        // "tap  Start" gives "tap" and " Start", and the trim of the second part makes the
        // argument "Start".
        string[] words = command.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "tap":
                Button button = Find<Button>(arg);
                if (button == null) return "no button " + arg + " on the screen";
                if (!button.interactable) return arg + " is disabled";
                button.onClick.Invoke();
                break;
            case "type":
                // The text goes to whichever input field Find returns, whatever its name.
                InputField field = Find<InputField>(null);
                if (field == null) return "no input field on the screen";
                field.text = arg;
                break;
            case "key":
                // The name is matched case-insensitively, so "key escape" gives KeyCode.Escape.
                // Only a release of the key is passed to Player.
                if (!Enum.TryParse(arg, true, out KeyCode key)) return "no key " + arg;
                Player.ReleaseKey(key);
                break;
            case "swipe":
                IEndDragHandler pages = Find<IEndDragHandler>(null);
                if (pages == null || (arg != "left" && arg != "right")) return "swipe left or right on a page view";
                // The press is at x 500. "left" ends at x 100 and "right" at x 900, so PageView
                // turns to the next page for left and the previous page for right.
                float to = arg == "left" ? 100 : 900;
                pages.OnEndDrag(new PointerEventData { pressPosition = new Vector2(500, 500), position = new Vector2(to, 500) });
                break;
            case "touch":
                Transform target = Find<Transform>(arg);
                if (target == null) return "no " + arg + " on the screen";
                // This needs a level: Level._instance and its player must exist.
                Player.Touch(Level._instance.player.gameObject, target.gameObject);
                break;
            case "wait":
                // InvariantCulture means "0.5" parses with a dot whatever the system's culture.
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) return "wait SECONDS";
                Player.Run(seconds);
                // Returns straight away, so "wait" gets no extra half second on top of its own
                // time.
                return Show();
            case "fps":
                // Zero and negative values are refused.
                if (!int.TryParse(arg, out int fps) || fps <= 0) return "fps N";
                Application.targetFrameRate = fps;
                break;
            case "quit":
                Player.Quit();
                return "saved, bye";
            default:
                return Help;
        }
        // Every other accepted command is followed by half a second of play, so its effects appear
        // in the screen printed next.
        Player.Run(0.5f);
        return Show();
    }

    /// <summary>The topmost active object with that name (any name when null) that has a T.</summary>
    private static T Find<T>(string name) where T : class
    {
        // activeInHierarchy leaves out objects under an inactive parent. When several objects
        // match, the last one in Player.Objects() order is chosen.
        return Player.Objects().Where(g => g.activeInHierarchy && (name == null || g.name == name))
            .Select(g => g.GetComponent<T>()).LastOrDefault(c => c != null);
    }

    /// <summary>Every active object, indented by depth, with what it shows.</summary>
    public static string Show()
    {
        StringBuilder screen = new StringBuilder();
        foreach (Transform root in Player.Roots)
        {
            Print(root, 0, screen);
        }
        return screen.ToString();
    }

    private static void Print(Transform node, int depth, StringBuilder screen)
    {
        GameObject go = node.gameObject;
        // Returning here also skips every child, so an inactive object hides its whole subtree.
        if (!go.activeSelf) return;
        // Two spaces per level of depth: a child of a root starts with two spaces, and a
        // grandchild with four.
        screen.Append(' ', depth * 2).Append(go.name);
        Text text = go.GetComponent<Text>();
        if (text != null && text.text != "") screen.Append(" \"").Append(text.text).Append('"');
        InputField input = go.GetComponent<InputField>();
        if (input != null) screen.Append(" [").Append(input.text).Append(']');
        Image image = go.GetComponent<Image>();
        if (image != null && image.sprite != null) screen.Append(" <").Append(image.sprite.name).Append('>');
        // Fill is shown only when it is below 1, with two decimals: a fill of 0.4 prints " fill
        // 0.40".
        if (image != null && image.fillAmount < 1) screen.Append(" fill ").Append(image.fillAmount.ToString("0.00"));
        Button button = go.GetComponent<Button>();
        if (button != null && !button.interactable) screen.Append(" (disabled)");
        Fish fish = go.GetComponent<Fish>();
        if (fish != null) screen.Append(" length ").Append(fish.length.ToString("0.00"));
        screen.AppendLine();
        for (int i = 0; i < node.childCount; i++)
        {
            Print(node.GetChild(i), depth + 1, screen);
        }
    }
}
