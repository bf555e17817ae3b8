// Stand-in for the Unity engine: objects, components and behaviours. Not the engine; only the
// members that the scripts, the example and the tests call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public virtual string name { get; set; }

    /// <summary>
    /// Takes effect at the end of the frame.
    /// </summary>
    public static void Destroy(GameObject obj)
    {
        Host.destroyed.Add(obj);
    }
}

public class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();

    public string tag = "Untagged";

    public Transform transform { get; private set; }

    public GameObject(string name)
    {
        this.name = name;
        Host.Objects.Add(this);
        transform = AddComponent<Transform>();
    }

    public bool CompareTag(string tag)
    {
        return this.tag == tag;
    }

    /// <summary>
    /// Awake and OnEnable follow at once, or, while a level is built, once the builder is done.
    /// </summary>
    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T();
        component.gameObject = this;
        components.Add(component);
        if (!Host.building)
        {
            Host.Wake(component);
        }
        return component;
    }

    public T GetComponent<T>() where T : Component
    {
        return components.OfType<T>().FirstOrDefault();
    }

    public T[] GetComponents<T>() where T : Component
    {
        return components.OfType<T>().ToArray();
    }

    public static GameObject FindGameObjectWithTag(string tag)
    {
        return Host.Objects.FirstOrDefault(o => o.CompareTag(tag));
    }

    public override string ToString()
    {
        return name + ":" + string.Concat(components.Select(c => c.ToString()));
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public Transform transform
    {
        get { return gameObject.transform; }
    }

    public override string name
    {
        get { return gameObject.name; }
    }

    public T GetComponent<T>() where T : Component
    {
        return gameObject.GetComponent<T>();
    }

    public T GetComponentInParent<T>() where T : Component
    {
        for (Transform t = transform; t != null; t = t.parent)
        {
            T found = t.GetComponent<T>();
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    public override string ToString()
    {
        return string.Empty;
    }
}

public class Transform : Component
{
    public Vector3 position;
    public Transform parent;
}

public class Behaviour : Component
{
    public bool enabled = true;

    internal bool started;
}

public class MonoBehaviour : Behaviour
{
    /// <summary>
    /// Runs to the first yield at once; a WaitForSeconds goes on once that time has run out.
    /// </summary>
    public void StartCoroutine(IEnumerator routine)
    {
        Host.Run(this, routine);
    }

    public void StartCoroutine(string methodName)
    {
        StartCoroutine((IEnumerator)Host.Send(this, methodName));
    }
}
