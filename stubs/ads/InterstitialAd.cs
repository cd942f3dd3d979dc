// Stand-in for the ad network's SDK (Google Mobile Ads): no ad is served here; it records what the app asks of it.
using System.Collections.Generic;
using Android.Content;

namespace Android.Gms.Ads
{
    public class InterstitialAd
    {
        /// <summary>Every interstitial the app asked to show.</summary>
        public static readonly List<InterstitialAd> Shown = new List<InterstitialAd>();

        public InterstitialAd(Context context)
        {
        }

        public void Show()
        {
            lock (Shown)
                Shown.Add(this);
        }
    }
}
