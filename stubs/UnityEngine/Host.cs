// Stand-in for the Unity engine: the host's side, which no script calls. It builds levels, runs
// frames and sends the engine's messages by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Host
{
    const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    /// <summary>
    /// The level builders; the index is the level's build number.
    /// </summary>
    public static readonly List<Action> Levels = new List<Action>();

    public static readonly List<GameObject> Objects = new List<GameObject>();

    public static readonly List<string> Joysticks = new List<string>();

    internal static bool building;
    internal static int levelToLoad = -1;
    internal static readonly List<GameObject> destroyed = new List<GameObject>();
    internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
    internal static readonly HashSet<string> buttons = new HashSet<string>();

    class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator body;
        public float resumeAt;
    }

    static readonly List<Routine> routines = new List<Routine>();

    /// <summary>
    /// One frame: Start, Update, coroutines, then what was destroyed or loaded during it.
    /// </summary>
    public static void Frame(float seconds)
    {
        Time.time += seconds;
        foreach (Behaviour behaviour in Live().Where(b => !b.started))
        {
            behaviour.started = true;
            // Send drops what Start returns, so a Start written as an IEnumerator never runs its
            // body here, whereas Unity runs it as a coroutine.
            Send(behaviour, "Start");
        }
        foreach (Behaviour behaviour in Live())
        {
            Send(behaviour, "Update");
        }
        foreach (Routine routine in routines.ToList())
        {
            if (routine.resumeAt <= Time.time + 0.001f && routines.Contains(routine))
            {
                Step(routine);
            }
        }
        keys.Clear();
        buttons.Clear();
        DestroyPending();
        if (levelToLoad >= 0)
        {
            Load(levelToLoad);
        }
    }

    public static void PressKey(KeyCode key)
    {
        keys.Add(key);
    }

    public static void PressButton(string button)
    {
        buttons.Add(button);
    }

    public static void Touch(GameObject first, GameObject second)
    {
        // Both objects get the message at once, with no colliders or rigidbodies needed. Unity
        // sends OnCollisionEnter2D only between colliders, at least one of them with a
        // Rigidbody2D, during its physics step.
        SendAll(first.components, "OnCollisionEnter2D", new Collision2D(second));
        SendAll(second.components, "OnCollisionEnter2D", new Collision2D(first));
    }

    /// <summary>
    /// Sets a serialized field as scene data does, private fields of base classes included.
    /// </summary>
    public static void SetField(object target, string field, object value)
    {
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo info = type.GetField(field, Declared);
            if (info != null)
            {
                info.SetValue(target, value);
                return;
            }
        }
        throw new MissingFieldException(target.GetType().Name, field);
    }

    static List<Behaviour> Live()
    {
        return Objects.Except(destroyed).SelectMany(o => o.components).OfType<Behaviour>().Where(b => b.enabled).ToList();
    }

    static void Load(int level)
    {
        levelToLoad = -1;
        destroyed.AddRange(Objects);
        DestroyPending();
        Action build = Levels[level];
        Application.loadedLevel = level;
        building = true;
        build();
        building = false;
        List<Component> all = Objects.SelectMany(o => o.components).ToList();
        foreach (Component component in all)
        {
            Wake(component);
        }
        SendAll(all, "OnLevelWasLoaded", level);
        DestroyPending();
    }

    static void DestroyPending()
    {
        while (destroyed.Count > 0)
        {
            GameObject gone = destroyed[0];
            destroyed.RemoveAt(0);
            if (!Objects.Remove(gone))
            {
                continue;
            }
            foreach (Component component in gone.components)
            {
                Behaviour behaviour = component as Behaviour;
                if (behaviour != null && behaviour.enabled)
                {
                    Send(component, "OnDisable");
                }
                Send(component, "OnDestroy");
                routines.RemoveAll(r => r.owner == component);
            }
        }
    }

    internal static void Wake(Component component)
    {
        Send(component, "Awake");
        Behaviour behaviour = component as Behaviour;
        if (behaviour != null && behaviour.enabled)
        {
            Send(component, "OnEnable");
        }
    }

    internal static void Run(MonoBehaviour owner, IEnumerator body)
    {
        Routine routine = new Routine { owner = owner, body = body };
        routines.Add(routine);
        Step(routine);
    }

    static void Step(Routine routine)
    {
        if (routine.body.MoveNext())
        {
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.resumeAt = Time.time + (wait == null ? 0f : wait.seconds);
        }
        else
        {
            routines.Remove(routine);
        }
    }

    static void SendAll(IEnumerable<Component> to, string message, params object[] args)
    {
        foreach (Component component in to.ToList())
        {
            Send(component, message, args);
        }
    }

    /// <summary>
    /// Calls the message's method by name, private ones declared on a base class included.
    /// </summary>
    internal static object Send(Component target, string message, params object[] args)
    {
        for (Type type = target.GetType(); type != typeof(Component); type = type.BaseType)
        {
            MethodInfo method = type.GetMethod(message, Declared);
            if (method != null)
            {
                return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
        return null;
    }
}
