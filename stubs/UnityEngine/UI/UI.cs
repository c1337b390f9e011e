// Stand-in for the engine's UnityEngine.UI module: Graphic, Text, Image and ScrollRect (plain state, nothing is drawn).
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        float m_fillAmount = 1;

        public Sprite sprite;

        public float fillAmount
        {
            get { return m_fillAmount; }
            set { m_fillAmount = Mathf.Clamp01(value); }
        }
    }

    public class ScrollRect : Behaviour
    {
        public float verticalNormalizedPosition;
    }
}
