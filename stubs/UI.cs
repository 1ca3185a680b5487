// Stand-in for the Unity engine's UI classes: only the members that the game's scripts call.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        float fill = 1;
        public Color color = new Color(1, 1, 1, 1);

        public float fillAmount
        {
            get { return fill; }
            set { fill = System.Math.Clamp(value, 0, 1); }
        }
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}
