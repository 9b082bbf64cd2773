// Stand-in for Unity's Standard Assets: the image effects (renderer effects, plain: their settings
// are kept, nothing is drawn) and cross-platform input (read from UnityEngine.Input).
namespace UnityStandardAssets.ImageEffects
{
    public class MotionBlur : UnityEngine.Behaviour
    {
        public float blurAmount = 0.8f;
    }

    public class BloomOptimized : UnityEngine.Behaviour
    {
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static bool GetButtonDown(string name)
        {
            return UnityEngine.Input.GetButtonDown(name);
        }
    }
}
