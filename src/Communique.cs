/*
 * Shows a web view loading a communique page addressed by this device's and product's IDs, with a
 * progress bar above it and an optional ad banner below. The bar animates when the page appears
 * and is shown during navigation. Without a connection, the page only raises an alert and stays
 * empty.
 */
using System;
using Xamarin.Forms;

namespace RenneLor
{
    public class Communique : ContentPage
    {
        ProgressBar pb;
        public Communique()
        {
            Title = "Communique";
            CommonTools ct = new CommonTools();
            if (!ct.IsConnected())
            {
                // The alert is not awaited and the constructor returns early, leaving pb null,
                // which is why OnAppearing checks it.
                DisplayAlert("Error", "This option requires internet connection", "Close");
                return;
            }
            string post_url = "https://calc-api.example/api/get_communique.php?ID=" + ct.GetDeviceID();
            post_url += "&PID=" + ct.GetProductID();
            WebView wv = new WebView { Source = post_url, VerticalOptions = LayoutOptions.FillAndExpand };
            // Starting at 0.15 gives the bar visible length before OnAppearing animates it to full
            // over 400 ms.
            pb = new ProgressBar { Progress = 0.15 };
            wv.Navigating += Wv_Navigating;
            wv.Navigated += Wv_Navigated;
            StackLayout sl = new StackLayout() { Orientation = StackOrientation.Vertical };
            sl.Children.Add(pb);
            sl.Children.Add(wv);
            if (App.GoogleADEnabled)
            {
                AdBanner wad = new AdBanner { Size = AdBanner.Sizes.Standardbanner, VerticalOptions = LayoutOptions.End };
                sl.Children.Add(wad);
            }
            Content = sl;
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();
            if (pb != null) await pb.ProgressTo(1, 400, Easing.CubicIn);
        }

        private void Wv_Navigating(object ss, WebNavigatingEventArgs ee)
        {
            if(ee.Url.StartsWith("mailto:") || ee.Url.StartsWith("https://play.google.com"))
            {
                //this intercepts a link to app store or mail app, opens it, then blocks it
                try
                {
                    Device.OpenUri(new Uri(ee.Url));
                }
                catch (Exception) { }
                // Cancel is set even when OpenUri throws, so the web view never loads these links
                // itself.
                ee.Cancel = true;
            }
            // Navigated hides the bar, so it reappears here for each later navigation.
            if (!pb.IsVisible)
            {
                pb.IsVisible = true;
            }
        }

        private void Wv_Navigated(object ss, WebNavigatedEventArgs ee)
        {
            pb.IsVisible = false;
       }

    }
}
