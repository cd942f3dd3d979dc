/*
 * Defines a Xamarin.Forms view that holds only a chosen banner size from a fixed set; it has no
 * layout or drawing of its own.
 */
using Xamarin.Forms;

namespace RenneLor
{
    public class AdBanner : View
    {
      
        public AdBanner()
        {
           

        }
        public enum Sizes
        {
            Standardbanner, LargeBanner, MediumRectangle, FullBanner, Leaderboard, SmartBannerPortrait
        }
        //Banner Size
        public Sizes Size { get; set; }
    }
}
