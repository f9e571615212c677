// The engine's loop for the game: reads commands from standard input, one a line, plays them as
// frames at 60 a second and prints what a player would see.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the game from text: Main runs Start, prints Show, then for each non-blank line echoes it,
/// hands it to Do and prints Show again. Do picks a command by its first word and its argument
/// count, and turns it into engine frames through Wait, Click, Swipe or direct input. Each frame
/// lasts FrameTime. Messages for names that are not found go to standard output with the rest.
/// </summary>
public static class Game
{
    /// <summary>
    /// A frame is a sixtieth of a second, about 0.0167. Wait divides seconds by it to count frames,
    /// and every command that plays passes it to Engine.Frame.
    /// </summary>
    public const float FrameTime = 1f / 60f;

    public static void Main()
    {
        Start();
        Console.WriteLine(Show());
        string line;
        // The quit check comes first, so no further line is read once a frame has called
        // Application.Quit. End of input, or a line that is just quit, also ends the loop.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // Blank lines are skipped without an echo or a frame, which also keeps Do from ever
            // seeing a line with no words.
            if (line.Trim().Length > 0)
            {
                Console.WriteLine("> " + line.Trim());
                Do(line);
                Console.WriteLine(Show());
            }
        }
        if (Engine.QuitRequested)
        {
            Console.WriteLine("Application.Quit");
        }
    }

    /// <summary>
    /// Registers the scenes and prefabs and loads the title scene, the first one.
    /// </summary>
    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("newgame");
        // One frame runs before the first Show, so the Start methods of the title scene's objects
        // have run by then.
        Engine.Frame(FrameTime);
    }

    /// <summary>
    /// Plays one command; an unknown command or name is said as such.
    /// </summary>
    public static void Do(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Every word after the first becomes a number, or NaN when it does not parse, so n always
        // has one entry fewer than w. For example, slide Volume 0.5 gives n = [NaN, 0.5], and wait
        // abc gives [NaN], which Wait turns into no frames.
        float[] n = w.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : float.NaN).ToArray();
        if (w[0] == "wait" && n.Length == 1)
        {
            Wait(n[0]);
        }
        else if (w[0] == "click" && w.Length == 2)
        {
            Click(w[1]);
        }
        else if (w[0] == "tap" && n.Length == 2)
        {
            // A tap is a swipe whose ends match, which Swipe plays as Began then Ended over two
            // frames.
            Swipe(n[0], n[1], n[0], n[1]);
        }
        else if (w[0] == "swipe" && n.Length == 4)
        {
            Swipe(n[0], n[1], n[2], n[3]);
        }
        else if (w[0] == "key" && w.Length == 2 && Enum.TryParse(w[1], out KeyCode key))
        {
            // The key is set before the frame so that scripts reading input during that one frame
            // see it.
            Input.SetKeyDown(key);
            Engine.Frame(FrameTime);
        }
        else if (w[0] == "slide" && n.Length == 2)
        {
            // This looks for UnityEngine.UI.Slider, not the UISlider that Show lists. The first
            // argument is matched only as a name and the second is the value; the last matching
            // slider found wins.
            UnityEngine.UI.Slider slider = Object.FindObjectsOfType<UnityEngine.UI.Slider>().LastOrDefault(s => s.name == w[1]);
            if (slider == null)
            {
                Console.WriteLine("no slider named " + w[1]);
                return;
            }
            slider.value = n[1];
            Engine.Frame(FrameTime);
        }
        else
        {
            Console.WriteLine("unknown command: " + line.Trim());
        }
    }

    public static void Wait(float seconds)
    {
        // The frame count is the seconds rounded to whole frames: wait 1 plays 60 frames, wait
        // 0.01 plays 1 (0.6 rounds up) and wait 0.005 plays none. A quit stops the loop early.
        for (int i = 0; i < Math.Round(seconds / FrameTime) && !Engine.QuitRequested; i++)
        {
            Engine.Frame(FrameTime);
        }
    }

    /// <summary>
    /// Clicks the active button or toggle of that name on top, the one made last.
    /// </summary>
    public static bool Click(string name)
    {
        // When a button and a toggle share the name, only the button is clicked.
        UIButton button = Object.FindObjectsOfType<UIButton>().LastOrDefault(b => b.name == name);
        UIToggle toggle = Object.FindObjectsOfType<UIToggle>().LastOrDefault(t => t.name == name);
        if (button == null && toggle == null)
        {
            Console.WriteLine("no button or toggle named " + name);
            return false;
        }
        // Handlers run through MethodInfo.Invoke, so an exception inside one arrives wrapped. It
        // is logged with the inner exception's type, message and stack, and the frame still runs.
        try
        {
            if (button != null)
            {
                button.OnClick();
            }
            else
            {
                toggle.OnClick();
            }
        }
        catch (TargetInvocationException e)
        {
            Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
        }
        Engine.Frame(FrameTime);
        // True means a target was found, not that anything ran, since OnClick does nothing on a
        // widget that is not clickable.
        return true;
    }

    /// <summary>
    /// A touch at world points: Began, Moved over five frames when the points differ, then Ended,
    /// one phase a frame.
    /// </summary>
    public static void Swipe(float x1, float y1, float x2, float y2)
    {
        // Coordinates are world points turned into screen points through Camera.main, so a main
        // camera must exist.
        Vector2 from = Camera.main.WorldToScreenPoint(new Vector3(x1, y1, 0f));
        Vector2 to = Camera.main.WorldToScreenPoint(new Vector3(x2, y2, 0f));
        // A drag is split into five equal steps in screen space. From (0, 0) to (100, 50) gives
        // Moved at (20, 10), (40, 20) and so on up to (100, 50), each with delta (20, 10), so a
        // swipe takes seven frames and a tap two.
        int moves = x1 == x2 && y1 == y2 ? 0 : 5;
        Touch(TouchPhase.Began, from, new Vector2(0f, 0f));
        for (int i = 1; i <= moves; i++)
        {
            Touch(TouchPhase.Moved, from + (to - from) * (i / (float)moves), (to - from) * (1f / moves));
        }
        Touch(TouchPhase.Ended, to, new Vector2(0f, 0f));
    }

    private static void Touch(TouchPhase phase, Vector2 position, Vector2 delta)
    {
        // Each phase is set alone and followed by its own frame, so scripts see one touch per
        // frame.
        Input.SetTouch(new Touch { phase = phase, position = position, deltaPosition = delta });
        Engine.Frame(FrameTime);
    }

    /// <summary>
    /// The scene, the time scale, the labels, buttons and toggles, the castle, the enemies and the
    /// music volume.
    /// </summary>
    public static string Show()
    {
        StringBuilder s = new StringBuilder();
        s.AppendLine("scene " + Engine.Scene + ", time scale " + Time.timeScale);
        foreach (UILabel label in Object.FindObjectsOfType<UILabel>())
        {
            s.AppendLine("  label " + label.name + ": " + label.text.Replace("\n", " / "));
        }
        foreach (UIButton button in Object.FindObjectsOfType<UIButton>())
        {
            UISprite sprite = button.GetComponent<UISprite>();
            // A button shows as disabled when EventDelegate.Clickable fails, and shows its sprite
            // name in brackets when it has a UISprite.
            s.AppendLine("  button " + button.name + (EventDelegate.Clickable(button) ? "" : " (disabled)") + (sprite == null ? "" : " [" + sprite.spriteName + "]"));
        }
        foreach (UIToggle toggle in Object.FindObjectsOfType<UIToggle>())
        {
            Item item = toggle.GetComponent<Item>();
            // The word on is the toggle's value; unlocked comes from the activation flag of an
            // Item on the same object.
            s.AppendLine("  toggle " + toggle.name + (toggle.value ? " on" : "") + (item != null && item.activation ? " unlocked" : ""));
        }
        foreach (UISlider slider in Object.FindObjectsOfType<UISlider>())
        {
            s.AppendLine("  slider " + slider.name + " " + slider.value);
        }
        foreach (PlayerControl castle in Object.FindObjectsOfType<PlayerControl>())
        {
            s.AppendLine("  castle hp " + castle.hp);
        }
        foreach (EnemyControl enemy in Object.FindObjectsOfType<EnemyControl>())
        {
            // The position is cast to Vector2, dropping z, and the state shown is the ID of the
            // current state of the enemy's fsm.
            s.AppendLine("  enemy " + enemy.mType + " Hp " + enemy.Hp + " " + enemy.fsm.CurrentState.ID + " at " + (Vector2)enemy.transform.position);
        }
        if (Camera.main != null && Camera.main.GetComponent<AudioSource>() != null)
        {
            s.AppendLine("  music volume " + Camera.main.GetComponent<AudioSource>().volume);
        }
        // TrimEnd drops the last line break, since the caller prints the result with WriteLine.
        return s.ToString().TrimEnd();
    }
}
