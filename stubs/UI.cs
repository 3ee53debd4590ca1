// Stand-in for the Unity engine's UI package (UnityEngine.UI): the widgets the scripts in src/ read
// and write. They hold their state only; nothing is drawn. See README.md.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        [NonSerialized] private Image targetImage;

        /// <summary>The button's graphic: the Image set here, else the Image beside it.</summary>
        public Image image { get { return targetImage != null ? targetImage : GetComponent<Image>(); } set { targetImage = value; } }
    }

    public class Button : Selectable { }

    public class Scrollbar : Selectable
    {
        public float value;
    }
}
