/*
 * Builds a full-screen notice that this app version has expired, with an alert image, the message,
 * and an OK button. When the database has Amazon ads enabled, it also adds a 410-unit-high ad
 * panel. Every item is stacked in one vertical layout inside a scroll view, so the ad can be
 * scrolled into view on small screens.
 */
using Xamarin.Forms;

namespace RenneLor
{
   public class AppVersionExpired : ContentPage
    {
        public AppVersionExpired()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            StackLayout desc = new StackLayout
            {
                BackgroundColor = Color.WhiteSmoke,
            };

            Image alert = new Image
            {
                Source = "alert.png",
                HeightRequest = 100,
                Margin = 8,
                Aspect = Aspect.AspectFit
            };


            Label expiredMessage = new Label
            {
                Text = Messages.strAppVersionExpired,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 15,
                TextColor = Color.Red
            };

            Button okButton = new Button { Text = Messages.strOkButton };


            // OK removes this page from the navigation stack directly rather than popping it.
            okButton.Clicked += (s, e) =>
            {

                Navigation.RemovePage(this);
            };
            desc.Children.Add(alert);
            // An empty label 20 units high works as a spacer between the image and the message.
            desc.Children.Add(new Label { HeightRequest = 20 });
            desc.Children.Add(expiredMessage);
            desc.Children.Add(okButton);
            if(DATABASE.IsAmazonAdsEnabled())
            {
                MelsaTecAds melsaTecAds = new MelsaTecAds();
                StackLayout SabAdContents = new StackLayout
                {
                    HeightRequest = 410,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.Fill,
                    BackgroundColor = Color.Transparent
                };

                // The ad frame goes into the layout before RetrieveAd starts loading; the frame is
                // later shown once the ad arrives or hidden if the fetch fails.
                SabAdContents.Children.Add(melsaTecAds.GetControl());

                desc.Children.Add(SabAdContents);
                melsaTecAds.RetrieveAd();
            }

            Content = new ScrollView
            {
                Content = desc
            };
        }
    }
}
