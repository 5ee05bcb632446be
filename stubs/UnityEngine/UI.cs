// Stand-in for Unity's UI: the components the game reads and writes, as plain fields.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class RawImage : Component
    {
        public Texture texture;
    }

    public class InputField : Component
    {
        public string text;
    }

    public struct ColorBlock
    {
        public Color pressedColor;
        public float colorMultiplier;
    }

    public class Button : Component
    {
        public ColorBlock colors;
    }

    public class CanvasRenderer : Component
    {
        Color color = new Color(1f, 1f, 1f, 1f);
        public Color GetColor() { return color; }
        public void SetColor(Color value) { color = value; }
    }
}
