using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Makes sure the scene has an event system.
/// If none is present, it creates one with standalone and touch input modules.
/// </summary>
public class EventSystemChecker : MonoBehaviour
{
    /// <summary>
    /// Runs in Awake so the event system exists before UI Start methods and the first input.
    /// </summary>
    private void Awake()
    {
        // create an event system if the scene doesn't have one yet.
        if (!FindObjectOfType<EventSystem>())
        {
            GameObject eventSystem = new GameObject("EventSystem");
            eventSystem.AddComponent<EventSystem>();
            // Adds both modules so mouse, keyboard and touch input are handled, and keeps the
            // standalone module active.
            eventSystem.AddComponent<StandaloneInputModule>().forceModuleActive = true;
            eventSystem.AddComponent<TouchInputModule>();
        }
    }

}
