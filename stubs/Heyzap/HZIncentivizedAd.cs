// Stand-in for the Heyzap ads SDK (Heyzap): rewarded ads; none is ever available here.
using UnityEngine;

namespace Heyzap
{
    public class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        // No ad is ever shown here, so the listener is never told anything.
        public static void SetDisplayListener(AdDisplayListener listener)
        {
        }

        // No ad network can be reached, so no ad is ever loaded.
        public static bool IsAvailable()
        {
            return false;
        }

        public static void Show()
        {
            Debug.Log("HZIncentivizedAd.Show: no ad available");
        }
    }
}
