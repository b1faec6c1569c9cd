// Stand-in for the Unity engine's UI, scene and event-system namespaces, which are not rebuilt: only
// the members that the scripts in src/ call, named as Unity names them.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners)
                call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; } = "";
    }

    public class Image : Component
    {
        public Sprite sprite { get; set; }
    }

    public class Button : Component
    {
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public class ButtonClickedEvent : Events.UnityEvent
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadSceneAsync(string sceneName) => Application.sceneToLoad = sceneName;
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Game3 names this namespace and uses none of it; the type only makes the namespace exist.</summary>
    public class EventSystem : MonoBehaviour
    {
    }
}
