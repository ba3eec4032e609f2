// Stand-in for Unity's UI components (UnityEngine.UI): the fields that the game's scripts set and read.
namespace UnityEngine.UI
{
    /// <summary>
    /// fillAmount is kept within 0 to 1, as in Unity.
    /// </summary>
    public class Image : MonoBehaviour
    {
        float fill = 1;
        public Color color = Color.white;

        public float fillAmount
        {
            get { return fill; }
            set { fill = value < 0 ? 0 : value > 1 ? 1 : value; }
        }
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
    }
}
