using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the host's part. It registers the loading screen and the game, loads the first,
/// then carries out the lines of standard input and prints what the level shows after each.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.Levels.Add(LoadingScreen);
        Host.Levels.Add(Game);
        // This only queues the load. The 0 s frame builds level 0 at its end, and the 0.1 s frame
        // after it runs Start and the first Update of the new objects.
        Application.LoadLevel(0);
        Host.Frame(0f);
        Host.Frame(0.1f);
        Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                // Splits at the first space only, so "call ScoreController ScoreUpdate 200" gives
                // "call" and "ScoreController ScoreUpdate 200", and Run splits that rest again.
                Run(line.Split(' ', 2));
                Print();
            }
            catch (Exception e)
            {
                // The loop goes on after an error, but the failing line skips its closing frame
                // and the print, and keeps whatever it had already changed.
                Console.WriteLine("error in \"" + line + "\": " + e.Message);
            }
        }
    }

    public static void LoadingScreen()
    {
        // Load wakes components in the order their objects were created, so this manager gets
        // Awake and OnEnable before the objects built below it.
        new GameObject("LanguageManager").AddComponent<LanguageManager>();
        GameObject pressSpace = new GameObject("PressSpace");
        Text text = pressSpace.AddComponent<Text>();
        // Host.SetField matches these names exactly as declared in the script and throws
        // MissingFieldException when none matches.
        Add<LanguageController>(pressSpace, "alternativeWithController", true, "germanText", "Leertaste drücken",
            "englischText", "Press space", "alternativeGermanText", "A drücken", "alternativeEnglischText", "Press A");
        // levelToLoad 1 is the game's index in Host.Levels, and pressSpace receives the Text added
        // to the PressSpace object above.
        Add<LoadingscreenManager>(new GameObject("Loadingscreen"), "levelToLoad", 1, "timeUntilSpaceIsVisible", 3, "pressSpace", text);
        GameObject whiteFade = new GameObject("WhiteFade");
        whiteFade.tag = "WhiteFade";
        whiteFade.AddComponent<Animator>();
    }

    public static void Game()
    {
        new GameObject("LanguageManager").AddComponent<LanguageManager>();
        GameObject title = new GameObject("Title");
        title.AddComponent<Text>();
        Add<LanguageController>(title, "germanText", "Post!", "englischText", "Mail!");
        GameObject flag = new GameObject("Flag");
        flag.AddComponent<Image>();
        Add<LanguageController>(flag, "alternativeWithController", true, "germanSprite", new Sprite("FlagDE"),
            "englischSprite", new Sprite("FlagEN"), "alternativeGermanSprite", new Sprite("FlagDEPad"),
            "alternativeEnglischSprite", new Sprite("FlagENPad"));
        GameObject score = new GameObject("Score");
        Add<ScoreController>(score, "scoreText", score.AddComponent<Text>());
        GameObject countUp = new GameObject("CountUp");
        countUp.AddComponent<Text>();
        countUp.AddComponent<Outline>();
        countUp.AddComponent<Animator>();
        Add<ScoreCountUpController>(countUp, "multiplicatorColors", new[] { new Color(1f, 1f, 1f), new Color(0f, 1f, 0f),
            new Color(0f, 0f, 1f), new Color(1f, 0f, 1f), new Color(1f, 0.8f, 0f) });
        // The touch command finds the player by this tag, not by name.
        new GameObject("Player").tag = "Player";
        for (int i = 1; i <= 3; i++)
        {
            GameObject mail = new GameObject("Mail" + i);
            mail.AddComponent<Rigidbody2D>();
            mail.AddComponent<Animator>();
            Add<MailController>(mail, "collectSound", new AudioClip("MailCollect"));
        }
        GameObject postBox = new GameObject("PostBox");
        postBox.AddComponent<Animator>();
        AudioSource sound = postBox.AddComponent<AudioSource>();
        sound.clip = new AudioClip("PostBoxEntry");
        Add<PostBoxController>(postBox, "PostBox", sound);
        GameObject swapper = new GameObject("Swapper");
        swapper.AddComponent<Image>();
        Add<SpriteSwapper>(swapper, "sprites", new[] { new Sprite("Stamp1"), new Sprite("Stamp2"), new Sprite("Stamp3") });
    }

    /// <summary>
    /// Adds a script and sets its serialized fields, given as name and value pairs.
    /// </summary>
    public static T Add<T>(GameObject gameObject, params object[] fields) where T : Component, new()
    {
        T component = gameObject.AddComponent<T>();
        // Names and values alternate, so an odd count throws IndexOutOfRangeException. Inside a
        // level builder the fields are set before Awake, because AddComponent defers waking while
        // building; anywhere else, Awake has already run on the defaults.
        for (int i = 0; i < fields.Length; i += 2)
        {
            Host.SetField(component, (string)fields[i], fields[i + 1]);
        }
        return component;
    }

    static void Run(string[] line)
    {
        string rest = line.Length > 1 ? line[1] : string.Empty;
        string[] words = rest.Split(' ', 3);
        switch (line[0])
        {
            case "wait":
                // Seconds are rounded to 0.1 s frames: "wait 2.5" runs 25 frames, while "wait
                // 0.04" or a negative value runs none. No extra frame follows.
                for (int frame = (int)Math.Round(double.Parse(rest, CultureInfo.InvariantCulture) * 10); frame > 0; frame--)
                {
                    Host.Frame(0.1f);
                }
                return;
            case "key":
                // A pressed key or button counts only during the frame at the end of Run, which
                // then clears it.
                Host.PressKey(Enum.Parse<KeyCode>(rest));
                break;
            case "button":
                Host.PressButton(rest);
                break;
            case "joystick":
                Host.Joysticks.Add(rest);
                break;
            case "touch":
                Host.Touch(GameObject.FindGameObjectWithTag("Player"), Find(rest));
                break;
            case "call":
                Call(words);
                break;
            case "set":
                // Only public static fields work here. A missing name leaves field null and
                // throws, and an instance field fails in SetValue without a target. For example:
                // "set ScoreController multiplicator 2".
                FieldInfo field = Script(words[0]).GetField(words[1]);
                field.SetValue(null, Parse(words[2], field.FieldType));
                break;
            default:
                throw new ArgumentException("unknown line");
        }
        Host.Frame(0.1f);
    }

    /// <summary>
    /// A public method of a component of the object named so or, static, of the class named so.
    /// </summary>
    static void Call(string[] words)
    {
        // An object with this name wins over a class of the same name. Its first component with a
        // public method of that name is used, and if no component has one, First throws.
        Component target = Host.Objects.All(o => o.name != words[0]) ? null : Find(words[0]).GetComponents<Component>().First(c => c.GetType().GetMethod(words[1]) != null);
        MethodInfo method = (target == null ? Script(words[0]) : target.GetType()).GetMethod(words[1]);
        // Every parameter is parsed from the same third word, so a method with two parameters gets
        // that value twice.
        object[] args = method.GetParameters().Select(p => Parse(words[2], p.ParameterType)).ToArray();
        // DoNotWrapExceptions makes the printed error show the method's own message.
        object result = method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        if (method.ReturnType != typeof(void))
        {
            Console.WriteLine(words[0] + "." + words[1] + " returned " + result);
        }
    }

    public static GameObject Find(string name)
    {
        GameObject found = Host.Objects.FirstOrDefault(o => o.name == name);
        if (found == null)
        {
            throw new ArgumentException("no object " + name);
        }
        return found;
    }

    static Type Script(string name)
    {
        // An unknown name throws TypeLoadException instead of returning null.
        return typeof(ScoreController).Assembly.GetType(name, true);
    }

    static object Parse(string value, Type type)
    {
        return type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    static void Print()
    {
        Console.WriteLine(FormattableString.Invariant($"level {Application.loadedLevel}, time {Time.time:0.0} s, score {ScoreController.score}, mails {MailController.MailCount}"));
        foreach (GameObject gameObject in Host.Objects)
        {
            Console.WriteLine("  " + gameObject);
        }
    }
}
