// Stand-in for TextMeshPro (TMPro), written from what the game's scripts call: a 3D text that
// holds its text, size, colour and alignment. Nothing is drawn.
using UnityEngine;

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        TopLeft = 257,
        Center = 514
    }

    [RequireComponent(typeof(MeshRenderer))]
    public class TextMeshPro : Behaviour
    {
        public string text;
        public float fontSize = 36f;
        public Color color = Color.white;
        public TextAlignmentOptions alignment = TextAlignmentOptions.TopLeft;
    }
}
