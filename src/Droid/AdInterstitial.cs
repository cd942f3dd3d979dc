using Android.Gms.Ads;
using RenneLor.Droid;

[assembly: Xamarin.Forms.Dependency(typeof(AdInterstitial))]
namespace RenneLor.Droid
{
    /// <summary>
    /// Registered with the Xamarin.Forms DependencyService as the Android IAdInterstitial.
    /// </summary>
    public class AdInterstitial : IAdInterstitial
    {
        readonly InterstitialAd interstitialAd = new InterstitialAd(Android.App.Application.Context);

        public void ShowAd()
        {
            interstitialAd.Show();
        }
    }
}
