// Stand-in for Unity's UI (UnityEngine.UI).
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
        /// <summary>
        /// Not clamped to 0..1, unlike Unity's.
        /// </summary>
        public float fillAmount = 1f;
    }

    public class Text : Behaviour
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }
}
