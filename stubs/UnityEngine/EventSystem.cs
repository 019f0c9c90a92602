// Stand-in for Unity's EventSystem (UnityEngine.EventSystems): its text changes with every typed
// message that host/ delivers, as the real one's pointer data does with every touch.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public int pointerEvents;

        void Awake()
        {
            current = this;
        }

        public override string ToString() => "EventSystem pointer events: " + pointerEvents;
    }
}
