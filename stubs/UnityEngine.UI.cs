// Stand-in for Unity's UI: plain behaviours that hold what they show; nothing is drawn.
namespace UnityEngine.UI;

public class Text : Behaviour
{
    public string text;
}

public class Slider : Behaviour
{
    public float value;
}

public class Image : Behaviour { }
