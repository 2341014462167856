// Stand-in for the Heyzap ads SDK (Heyzap): starting the SDK; no ad network is reachable here.
using UnityEngine;

namespace Heyzap
{
    public class HeyzapAds
    {
        public delegate void NetworkCallbackListener(string network, string callback);

        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisherId, int options)
        {
            Debug.Log("HeyzapAds started: publisher " + publisherId + ", options " + options);
        }

        // No ad network is reachable here, so none ever calls back.
        public static void SetNetworkCallbackListener(NetworkCallbackListener listener)
        {
        }

        public static void ShowMediationTestSuite()
        {
            Debug.Log("HeyzapAds: mediation test suite (no ad network is reachable here)");
        }
    }
}
