// A stand-in for the Facebook SDK, an analytics service, so that these scripts run without it:
// nothing is sent anywhere; it counts the app activations that would be sent.
namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>host: how many app activations were sent.</summary>
        public static int Activations { get; private set; }

        public static void Init(InitDelegate onInitComplete = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp()
        {
            Activations++;
        }
    }
}
