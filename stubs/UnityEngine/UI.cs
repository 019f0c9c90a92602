// Stand-in for Unity's UI package (UnityEngine.UI): a Text and an Image print their changes.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        string value;

        public string text
        {
            get => value;
            set
            {
                if (value == this.value) return;
                this.value = value;
                // Prints every change, which Unity's Text does not.
                Engine.print(gameObject, "text: " + value?.Replace("\n", "\\n"));
            }
        }
    }

    public class Image : MonoBehaviour
    {
        Sprite value;

        public Sprite sprite
        {
            get => value;
            set
            {
                if (value == this.value) return;
                this.value = value;
                Engine.print(gameObject, "sprite: " + value?.name);
            }
        }
    }
}
