using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Only the GUITexture component is required. The reset comes from the input button.
/// </summary>
[RequireComponent(typeof (GUITexture))]
public class ForcedReset : MonoBehaviour
{
    private void Update()
    {
        // if we have forced a reset ...
        if (CrossPlatformInputManager.GetButtonDown("ResetObject"))
        {
            // ... reload the scene
            Application.LoadLevelAsync(Application.loadedLevelName);
        }
    }
}
