// Stand-in for the Unity engine: values, attributes and the static services the scripts call.
using System;

namespace UnityEngine;

public struct Color
{
    public float r;
    public float g;
    public float b;
    public float a;

    public Color(float r, float g, float b, float a = 1f)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public static Color black
    {
        get { return new Color(0f, 0f, 0f); }
    }

    public override string ToString()
    {
        return FormattableString.Invariant($"({r}, {g}, {b}, {a})");
    }
}

public struct Vector2
{
    public float x;
    public float y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector2 operator *(Vector2 v, float d)
    {
        return new Vector2(v.x * d, v.y * d);
    }

    public override string ToString()
    {
        return FormattableString.Invariant($"({x:0.##}, {y:0.##})");
    }
}

/// <summary>
/// Unlike Unity's Vector3, this one holds no coordinates, so positions written to it keep nothing.
/// </summary>
public struct Vector3
{
}

public class SerializeField : Attribute
{
}

public class TextAreaAttribute : Attribute
{
    public TextAreaAttribute(int minLines, int maxLines)
    {
    }
}

public class TooltipAttribute : Attribute
{
    public TooltipAttribute(string tooltip)
    {
    }
}

public class SpaceAttribute : Attribute
{
    public SpaceAttribute(float height)
    {
    }
}

public class RangeAttribute : Attribute
{
    public RangeAttribute(float min, float max)
    {
    }
}

public static class Random
{
    static readonly System.Random random = new System.Random();

    public static float Range(float min, float max)
    {
        // Returns values from min up to but never reaching max, whereas Unity's float Range can
        // also return max.
        return min + (float)random.NextDouble() * (max - min);
    }
}

public enum KeyCode
{
    Space
}

public static class Input
{
    public static bool GetKeyDown(KeyCode key)
    {
        return Host.keys.Contains(key);
    }

    public static bool GetButtonDown(string buttonName)
    {
        return Host.buttons.Contains(buttonName);
    }

    public static string[] GetJoystickNames()
    {
        return Host.Joysticks.ToArray();
    }
}

public static class Application
{
    public static int loadedLevel { get; internal set; }

    /// <summary>
    /// At the end of the frame every object is destroyed and that level is built.
    /// </summary>
    public static void LoadLevel(int index)
    {
        Host.levelToLoad = index;
    }
}

public static class Time
{
    public static float time { get; internal set; }
}

public class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

public static class Debug
{
    public static void LogError(object message)
    {
        Console.Error.WriteLine(message);
    }
}
