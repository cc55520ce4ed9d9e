// Stand-in for the Unity engine (UnityEngine.UI): Text, Image and Button; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;

        // Sprites carry no pixel size here, so the element keeps its size.
        public void SetNativeSize()
        {
        }
    }

    // Disabling it (enabled = false) is how the game stops its clicks.
    public class Button : MonoBehaviour
    {
    }
}
