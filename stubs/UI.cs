// Stand-in for Unity's UnityEngine.UI: the Text, Image and Slider values the HUD sets. Nothing is
// drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1;
        public Color color = new Color(1, 1, 1, 1);
        public RectTransform rectTransform = new RectTransform();

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp(value, 0, 1); }
        }
    }

    public class Slider : Behaviour
    {
        float current;

        public float value
        {
            get { return current; }
            set { current = Mathf.Clamp(value, 0, 1); }
        }
    }
}
