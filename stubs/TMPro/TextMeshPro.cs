// Stand-in for TextMeshPro: text components that keep their text, colour, size and alignment.
using UnityEngine;

namespace TMPro
{
    public enum TextAlignmentOptions { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public class TMP_Text : Behaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public float fontSize { get; set; } = 36f;
        public TextAlignmentOptions alignment { get; set; }
    }

    public class TextMeshPro : TMP_Text { }

    public class TextMeshProUGUI : TMP_Text { }
}
