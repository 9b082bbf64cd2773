// Stand-in for Unity's UI (UnityEngine.UI) and event system (UnityEngine.EventSystems), plain:
// nothing is drawn; a host taps a Selectable by calling what is wired to its onClick.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public System.Action onClick;
    }

    public class Button : Selectable
    {
    }

    public class Toggle : Selectable
    {
        public bool isOn;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
    }

    public class BaseInputModule : Behaviour
    {
    }

    public class StandaloneInputModule : BaseInputModule
    {
        public bool forceModuleActive;
    }

    public class TouchInputModule : BaseInputModule
    {
    }
}
