// Stand-in for Unity's UI and scene-management namespaces: Text, Image and Slider.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        string current = "";
        public string text
        {
            get => current;
            set
            {
                if (value == current) return;
                // Unlike Unity's Text, each change of value is also announced through Engine.Say.
                current = value;
                Engine.Say(gameObject, line);
            }
        }

        internal string line => name + ": " + (current ?? "").Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');
    }

    public class Image : MonoBehaviour
    {
        Sprite current;
        public Sprite sprite
        {
            get => current;
            set { if (value == current) return; current = value; Engine.Say(gameObject, line); }
        }

        internal string line => name + ": " + current?.name;
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }

    public class Slider : MonoBehaviour
    {
        public float value { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
