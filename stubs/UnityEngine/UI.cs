// Stand-in for the Unity engine's UI, which can't be had here: a coloured graphic and a text.
namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color;
    }

    public class Text : Graphic
    {
        public string text = "";
    }
}
