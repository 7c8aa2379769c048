// Stand-in for the Unity engine's UI controls (UnityEngine.UI): each a component on a GameObject
// holding only the value that the scripts in src/ read or write.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = string.Empty;
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }

    public class InputField : MonoBehaviour
    {
        public string text = string.Empty;
    }

    public class Dropdown : MonoBehaviour
    {
        public int value;
    }
}
