// Stand-in for the Unity engine: the UI components the scripts use, each showing its state in
// ToString.
namespace UnityEngine.UI;

public class Text : Behaviour
{
    public string text = string.Empty;

    public override string ToString()
    {
        return enabled ? " text \"" + text + "\"" : " text hidden";
    }
}

public class Image : Behaviour
{
    public Sprite sprite;

    public override string ToString()
    {
        return " sprite " + (sprite == null ? "none" : sprite.name);
    }
}

public class Outline : Behaviour
{
    public Color effectColor;

    public override string ToString()
    {
        return " outline " + effectColor;
    }
}
