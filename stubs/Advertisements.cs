// Stand-in for the Unity ads service (UnityEngine.Advertisements): no ad is fetched; Show prints a line.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isSupported = true;

        /// <summary>A test may set this false to make the service not ready.</summary>
        public static bool ready = true;

        public static bool IsReady()
        {
            return ready;
        }

        public static void Show()
        {
            System.Console.WriteLine("Advertisement shown");
        }
    }
}
