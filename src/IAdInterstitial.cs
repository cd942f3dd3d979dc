/*
 * Contract for a platform service that shows an interstitial ad.
 */
namespace RenneLor
{
    public interface IAdInterstitial
    {
        void ShowAd();
    }
}
