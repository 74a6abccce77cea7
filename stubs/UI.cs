// Plain stand-in for UnityEngine.UI's Image and Sprite, and the RectTransform an Image lays out with:
// they keep what the scripts set; nothing is drawn.
using UnityEngine;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class RectTransform : Component
    {
        public enum Edge { Left, Right, Top, Bottom }
        public Edge edge;
        public float inset, size;

        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            this.edge = edge;
            this.inset = inset;
            this.size = size;
        }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
        public float fillAmount = 1;
        public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }
    }
}
