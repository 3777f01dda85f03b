/*
 * Builds the game from a clean start and drives it one command at a time. The constructor clears
 * the static state kept by Engine, the ad SDK's shared video and Admanager, points scene loading
 * at Scenes.Build and builds the splash. Program then calls RunSplash before it reads any command.
 * Run reads a line's first word and handles the fixed commands itself. Anything else goes to
 * Member, which uses reflection to call a public method or set a field on the first active object
 * of a script type. Errors are printed rather than thrown, and one frame follows every line.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: starts the game at the splash, runs frames of 1/30 s, and turns each command
/// into what the player or the outside code does.
/// </summary>
public class Host
{
    public const float FrameLength = 1f / 30;

    public bool Quit;

    public Host()
    {
        // These resets come before anything is built, so that state left by an earlier Host does
        // not carry into this one.
        Engine.Reset();
        RewardBasedVideoAd.Reset();
        Admanager.instance = null;
        Engine.BuildScene = Scenes.Build;
        // Program's input loop checks Quit, so a script calling Application.Quit ends the session
        // after the current command.
        Application.quitting += () => Quit = true;
        Scenes.Splash();
    }

    public void Frame() => Engine.Frame(FrameLength);

    // Runs the splash until it hands on to the main menu, and the menu's first frame.
    public void RunSplash()
    {
        // FindObjectOfType sees only active objects, so the loop stops once the splash object is
        // destroyed or switched off. Scene switches happen at the end of a frame, so the menu's
        // Start runs only in the frame after.
        do
        {
            Frame();
        }
        while (UnityEngine.Object.FindObjectOfType<splashscreen>());
        Frame();
    }

    public void Run(string line)
    {
        // Splitting drops repeated spaces, so "press  Fire 1" gives rest "Fire 1". An empty line
        // gives no words, and its first word is null.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = string.Join(" ", words.Skip(1));
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "wait":
                    // The frame after the command is the last of them.
                    for (int i = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / FrameLength); i > 1; i--)
                    {
                        Frame();
                    }
                    break;
                case "press":
                case "release":
                    Input.SetButton(rest, words[0] == "press");
                    break;
                case "axis":
                    // The axis name is every word between the command and the last one, so "axis
                    // Mouse X 0.5" sets "Mouse X" to 0.5.
                    Input.SetAxis(string.Join(" ", words.Skip(1).SkipLast(1)), float.Parse(words.Last(), CultureInfo.InvariantCulture));
                    break;
                case "enter":
                case "leave":
                    // If no active object has the Player tag, this is null and the
                    // NullReferenceException is printed by the catch below.
                    var player = GameObject.FindGameObjectWithTag("Player").GetComponent<Collider>();
                    Call(Script(rest), words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", player);
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Member(line);
                    break;
            }
        }
        catch (Exception e)
        {
            // Reflection's Invoke wraps a script's exception in TargetInvocationException, so the
            // inner message is the useful one. Parse errors arrive unwrapped.
            Console.WriteLine((e.InnerException ?? e).Message);
        }
        // This sits outside the try, so a line that failed still advances one frame.
        Frame();
    }

    // "Script.method [arg]" clicks; "Script.field = value" sets a field, static ones too.
    static void Member(string line)
    {
        // Splitting only at the first '=' lets the value itself contain '='. "Type.field = 5"
        // gives "Type.field " and " 5".
        string[] parts = line.Trim().Split('=', 2);
        string[] words = parts[0].Trim().Split(' ', 2);
        // A name without a dot leaves names[1] out of range, and that IndexOutOfRangeException is
        // printed by Run.
        string[] names = words[0].Split('.');
        Type type = Script(names[0]);
        if (parts.Length == 2)
        {
            FieldInfo field = type.GetField(names[1]) ?? throw new ArgumentException("no field " + words[0]);
            // A static field is set with a null target. An instance field needs an active object
            // of the type.
            field.SetValue(field.IsStatic ? null : Active(type), Value(parts[1].Trim(), field.FieldType));
        }
        else
        {
            Call(type, names[1], words.Length == 2 ? words[1] : null);
        }
    }

    /// <summary>
    /// Assembly.GetType needs the namespace-qualified name. The game's assembly is searched first,
    /// then the FPS package's.
    /// </summary>
    static Type Script(string name) =>
        typeof(GameManager).Assembly.GetType(name) ?? typeof(FPSPlayer).Assembly.GetType(name) ?? throw new ArgumentException("no script " + name);

    static void Call(Type type, string method, object arg)
    {
        MethodInfo m = type.GetMethod(method) ?? throw new ArgumentException("no method " + type.Name + "." + method);
        var parameters = m.GetParameters();
        // A text argument is converted to the first parameter's type. Any other object, such as
        // the player's collider, is passed as it is. Active is called even for a static method, so
        // an active instance must exist.
        m.Invoke(Active(type), parameters.Length == 0 ? null : new[] { arg is string s ? Value(s, parameters[0].ParameterType) : arg });
    }

    static UnityEngine.Object Active(Type type) => UnityEngine.Object.FindObjectOfType(type) ?? throw new ArgumentException("no active " + type.Name);

    /// <summary>
    /// Convert.ChangeType parses with the invariant culture, so "0.5" reads the same on any
    /// machine. "true" works for bool.
    /// </summary>
    static object Value(string text, Type type) => Convert.ChangeType(text, type, CultureInfo.InvariantCulture);

    // Each active object: its name, text, image, button, and position and rotation where not zero.
    static void Show()
    {
        foreach (GameObject g in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
        {
            string line = g.name;
            var text = g.GetComponent<Text>();
            var image = g.GetComponent<Image>();
            var button = g.GetComponent<Button>();
            if (text)
            {
                line += " \"" + text.text + "\"";
            }
            if (image)
            {
                // With fillAmount 0.5 this writes "fill=0.50".
                line += " sprite=" + (image.sprite ? image.sprite.name : "none") + " fill=" + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
            }
            if (button)
            {
                line += " interactable=" + button.interactable;
            }
            Vector3 position = g.transform.position, rotation = g.transform.localEulerAngles;
            if (position.x != 0 || position.y != 0 || position.z != 0)
            {
                line += " position=" + position;
            }
            if (rotation.x != 0 || rotation.y != 0 || rotation.z != 0)
            {
                line += " rotation=" + rotation;
            }
            Console.WriteLine(line);
        }
    }
}
