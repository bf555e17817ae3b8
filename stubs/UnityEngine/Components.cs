// Stand-in for the Unity engine: the components the scripts use, each showing its state in
// ToString, and the blank placeholders for art and sound.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Sprite : Object
{
    public Sprite(string name)
    {
        this.name = name;
    }
}

public class AudioClip : Object
{
    public AudioClip(string name)
    {
        this.name = name;
    }
}

public class Animator : Behaviour
{
    readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

    public void SetTrigger(string name)
    {
        parameters[name] = true;
    }

    public void SetBool(string name, bool value)
    {
        parameters[name] = value;
    }

    public bool GetBool(string name)
    {
        bool value;
        return parameters.TryGetValue(name, out value) && value;
    }

    public override string ToString()
    {
        return string.Concat(parameters.Select(p => " " + p.Key + "=" + p.Value));
    }
}

public class AudioSource : Behaviour
{
    public AudioClip clip;

    public bool isPlaying { get; private set; }

    public void Play()
    {
        isPlaying = true;
    }

    public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
    {
        // Unlike Unity's, this object is never removed after the clip plays.
        GameObject player = new GameObject("One shot audio");
        player.transform.position = position;
        AudioSource source = player.AddComponent<AudioSource>();
        source.clip = clip;
        source.Play();
    }

    public override string ToString()
    {
        return isPlaying ? " playing " + (clip == null ? "a sound" : clip.name) : string.Empty;
    }
}

public enum ForceMode2D
{
    Impulse
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;

    public void AddForce(Vector2 force, ForceMode2D mode)
    {
        // Mode and mass are ignored and the force adds straight onto velocity, which matches a
        // Unity impulse only at mass 1.
        velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
    }

    public override string ToString()
    {
        return " velocity " + velocity;
    }
}

public class Collision2D
{
    public GameObject gameObject { get; private set; }

    internal Collision2D(GameObject other)
    {
        gameObject = other;
    }
}
