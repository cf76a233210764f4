// The example host: it stands in for the engine and the device. It loads the scenes, runs the frames
// (60 a second of game time) and carries out typed commands, one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Every frame advances game time by 1/60 s, and Wait turns seconds into a frame count with it.
    /// </summary>
    public const float FrameTime = 1f / 60f;
    /// <summary>
    /// Show adds the HUD and the board only while the active UI is one of these screens, which are
    /// shown during or over a round.
    /// </summary>
    static readonly UIController.UIType[] RoundScreens = { UIController.UIType.Game, UIController.UIType.Pause, UIController.UIType.Tutorial, UIController.UIType.Countdown, UIController.UIType.GameContinue, UIController.UIType.GameOver };

    public static void Start(string dataPath)
    {
        Engine.Reset();
        // Invariant culture makes floats use a dot, both when commands are parsed and when numbers
        // are printed.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // The data path is set before any scene loads, so code that runs while loading already
        // sees it.
        Application.persistentDataPath = dataPath;
        // Scenes are registered before the first LoadScene, which finds the Load scene by its
        // registered name.
        Scenes.Register();
        Engine.LoadScene("Load");
        // One frame runs so the loaded scene gets going before the first command is read.
        Engine.Frame(FrameTime);
    }

    public static void Run(string line)
    {
        // Splitting on spaces and dropping empty entries lets extra spaces between words pass. A
        // blank line yields no words and returns at once, without a frame.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // A missing argument becomes "". Named rejects it with an ArgumentException, which the
        // command loop prints.
        string argument = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            // click and set first check that the object is on the top screen. If it is not, they
            // return before the shared frame below, so game time does not move.
            case "click": if (!OnScreen(Named(argument))) return; Press(Named(argument)); break;
            case "set": if (!OnScreen(Named(argument))) return; SetValue(Named(argument), float.Parse(words[2], CultureInfo.InvariantCulture)); break;
            // The key name is matched case-insensitively, so "escape" gives KeyCode.Escape.
            case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), argument, true)); break;
            case "pointer": Input.mousePosition = new Vector3(Number(argument), Number(words[2])); break;
            case "call": Call(argument, words.Skip(2).ToArray()); break;
            // wait runs its own frames, while show and unknown commands run none. All three return
            // before the shared frame.
            case "wait": Wait(Number(argument)); return;
            case "show": Console.Write(Show()); return;
            default: Console.WriteLine("unknown command: " + words[0]); return;
        }
        // Every command that breaks out of the switch is followed by one frame, so the listeners
        // and updates it triggered have run before the next line is read.
        Engine.Frame(FrameTime);
    }

    public static void Wait(float seconds)
    {
        // The frame count is seconds divided by FrameTime, rounded. For example, wait 0.5 runs 30
        // frames, and wait 0.005 rounds 0.3 down to no frame at all.
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Engine.Frame(FrameTime);
    }

    // A finger reaches only what the top screen shows: an object on no panel, or on the active UI's panel.
    static bool OnScreen(GameObject go)
    {
        Transform panel = go.transform;
        while (panel != null && panel.GetComponent<UIAnimator>() == null) panel = panel.parent;
        UIController ui = UnityEngine.Object.FindObjectOfType<UIController>();
        // && binds tighter than ||. An object under no panel always passes. One under a panel
        // passes only when that panel's name equals the active UI's name, and never when no
        // UIController exists.
        if (panel == null || ui != null && panel.name == ui.ActiveUI.ToString()) return true;
        Console.WriteLine(go.name + " is not on screen");
        return false;
    }

    // A finger on the named object: its pointer-down handlers, then its button or toggle.
    static void Press(GameObject go)
    {
        // A hidden object gets no events, but Run still advances a frame afterwards.
        if (!go.activeInHierarchy) { Console.WriteLine(go.name + " is hidden"); return; }
        // Every component implementing IPointerDownHandler is called, each with event data at the
        // object's world position and with no EventSystem.
        foreach (IPointerDownHandler handler in Handlers<IPointerDownHandler>(go))
            handler.OnPointerDown(new PointerEventData(null) { position = go.transform.position });
        Button button = go.GetComponent<Button>();
        Toggle toggle = go.GetComponent<Toggle>();
        // A button wins over a toggle. A disabled or non-interactable button falls through to the
        // toggle check, and setting isOn lets the toggle's own value-changed listeners run.
        if (button != null && button.enabled && button.interactable) button.onClick.Invoke();
        else if (toggle != null && toggle.interactable) toggle.isOn = !toggle.isOn;
        else Console.WriteLine(go.name + " does not respond");
    }

    static void SetValue(GameObject go, float value)
    {
        Slider slider = go.GetComponent<Slider>();
        // A slider takes the value directly, and its setter raises onValueChanged when the value
        // changes.
        if (slider != null) { slider.value = value; return; }
        // Anything that is not a slider is treated as a ScrollRect, with the value as a horizontal
        // position from 0 to 1. End-drag handlers then run as if a finger had let go, so a
        // snapping component can react.
        go.GetComponent<ScrollRect>().horizontalNormalizedPosition = value;
        foreach (IEndDragHandler handler in Handlers<IEndDragHandler>(go)) handler.OnEndDrag(new PointerEventData(null));
    }

    // An editor button or another public method, found on the first component of that type.
    static void Call(string target, string[] args)
    {
        // The target is written "Component.Method". With no dot, parts[1] throws, and the loop
        // prints the error.
        string[] parts = target.Split('.');
        // Components are matched by simple type name, and the first in Engine.Objects order wins
        // when several objects carry that type.
        Component component = Engine.Objects.SelectMany(o => o.GetComponents<Component>()).FirstOrDefault(c => c.GetType().Name == parts[0]);
        if (component == null) { Console.WriteLine("no " + parts[0]); return; }
        // Private methods count too. Overloads are told apart only by parameter count, and the
        // first match in reflection order is taken.
        MethodInfo method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == args.Length);
        if (method == null) { Console.WriteLine("no " + target + " with " + args.Length + " arguments"); return; }
        // Invoke wraps any exception thrown by the method, and Program prints the inner one.
        object result = method.Invoke(component, method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray());
        // A void method prints nothing. Other results print with ToString, and a null result
        // prints as an empty line.
        if (method.ReturnType != typeof(void)) Console.WriteLine(result);
    }

    static object Convert(string text, Type type)
    {
        if (type.IsEnum) return Enum.Parse(type, text, true);
        if (type == typeof(Color)) return ColorExtension.HexToColor(text);
        if (type == typeof(Vector2) || type == typeof(Vector3))
        {
            // A vector is written "x,y", so "3,4" gives (3, 4). A Vector3 gets z 0, and any
            // further numbers are ignored.
            float[] xy = text.Split(',').Select(Number).ToArray();
            return type == typeof(Vector2) ? (object)new Vector2(xy[0], xy[1]) : new Vector3(xy[0], xy[1]);
        }
        // A component argument names a scene object, and the first component of the wanted type on
        // that object is passed.
        if (typeof(Component).IsAssignableFrom(type)) return Named(text).GetComponent(type);
        // Any other type, such as int, float or bool, is converted with invariant culture.
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    // The active UI, its panel's texts and buttons, the HUD, and in a round the board (row 7 on top).
    public static string Show()
    {
        StringBuilder screen = new StringBuilder();
        UIController ui = UnityEngine.Object.FindObjectOfType<UIController>();
        // Without a UIController, the Load scene is still showing.
        if (ui == null) return "splash\n";
        screen.AppendLine("screen: " + ui.ActiveUI);
        // The panel is looked up by the active UI's name. Requiring a UIAnimator skips a
        // same-named object that is not a panel.
        GameObject panel = Engine.Objects.FirstOrDefault(o => o.name == ui.ActiveUI.ToString() && o.GetComponent<UIAnimator>() != null);
        if (panel != null) Describe(panel.transform, screen);
        if (!RoundScreens.Contains(ui.ActiveUI)) return screen.ToString();
        // The four HUD texts are found by name anywhere in the scene, so they print even while a
        // pause or other panel covers the Game panel.
        screen.AppendLine("HUD:" + string.Concat(new[] { "Score", "PlayerCaught", "EnemyCaught", "Difficulty" }.Select(n => " " + n + " " + Named(n).GetComponent<TextMeshProUGUI>().text)));
        // Rows print from 7 down so that row 0 ends at the bottom, each prefixed by its number and
        // a space.
        for (int row = 7; row >= 0; row--)
        {
            screen.Append(row + " ");
            for (int col = 0; col < 8; col++)
            {
                BoardPiece square = Named(row + "," + col).GetComponent<BoardPiece>();
                // White and black pieces print as w and b, an empty square as a dot, and any other
                // type as a space; a king's letter is uppercased.
                string mark = square.Type() == BoardPiece.BoardType.White ? "w" : square.Type() == BoardPiece.BoardType.Black ? "b" : square.Type() == BoardPiece.BoardType.Empty ? "." : " ";
                screen.Append(square.King ? mark.ToUpper() : mark);
            }
            screen.AppendLine();
        }
        // The column footer is indented two characters to line up under the row prefix.
        screen.AppendLine("  01234567");
        return screen.ToString();
    }

    static void Describe(Transform t, StringBuilder screen)
    {
        // Returning here skips the whole subtree: inactive objects, the board (which Show prints
        // itself) and the backdrop.
        if (!t.gameObject.activeInHierarchy || t.GetComponent<Board>() != null || t.name == "Backdrop") return;
        TextMeshProUGUI text = t.GetComponent<TextMeshProUGUI>();
        // A non-empty text prints as "name: text". Otherwise a button, toggle or slider prints as
        // its name in brackets, so a button that also carries text shows its text instead.
        if (text != null && text.text != "") screen.AppendLine("  " + t.name + ": " + text.text);
        else if (t.GetComponent<Button>() != null || t.GetComponent<Toggle>() != null || t.GetComponent<Slider>() != null) screen.AppendLine("  [" + t.name + "]");
        // Children are visited depth-first in sibling order, which sets the printed order.
        for (int i = 0; i < t.childCount; i++) Describe(t.GetChild(i), screen);
    }

    static GameObject Named(string name) =>
        Engine.Objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("nothing named " + name);

    /// <summary>
    /// Returns every component implementing the interface, in the object's component order.
    /// </summary>
    static T[] Handlers<T>(GameObject go) => go.GetComponents<Component>().OfType<T>().ToArray();

    /// <summary>
    /// Always uses invariant culture, so "1.5" parses and "1,5" throws.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
}
