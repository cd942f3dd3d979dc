/*
 * Asks for a sheet name and saves the given denomination string and total through
 * DATABASE.SaveCalcRecord. An empty name shows an alert and puts focus back on the entry. Any
 * result other than AppResources.OK shows an error alert and keeps the page open. On success the
 * page removes itself from the navigation stack and then shows an interstitial ad. The App flags
 * decide which ad views are inserted around the Save button.
 */
using System;
using Xamarin.Forms;

namespace RenneLor
{
    public class SaveNamePage : ContentPage
    {
        /// <summary>
        /// Assigned only after a successful save.
        /// </summary>
        IAdInterstitial adInterstitial;

        public SaveNamePage(string denominationString, long TotalAmount)
        {
            Title = "Save Sheet";
            NavigationPage.SetTitleIcon(this, "top.png");

            var enterName = new Label { Text = "Enter sheet name : ", VerticalTextAlignment = TextAlignment.Center, HeightRequest = 50, Margin = new Thickness(5, 5) };

            var name = new Entry { Keyboard = Keyboard.Text, Margin = new Thickness(5, 5) };
            var saveOk = new Button
            {
                Text = "Save",
                Image = "save.png",
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };

            saveOk.Clicked += async (sender, args) =>
            {
                // Only null or empty text is rejected, so a name made of spaces is saved as typed.
                if (string.IsNullOrEmpty(name.Text))
                {
                    await DisplayAlert("Save Sheet", "Please enter a name for your sheet.", "OK");
                    name.Focus();
                }
                else
                {
                    if (DATABASE.SaveCalcRecord(denominationString, name.Text, TotalAmount) != AppResources.OK)
                    {
                        await DisplayAlert("Problem Encountered", "Problem encountered during saving the sheet. please try again.", "OK");
                    }
                    else
                    {
                        // The page is removed before the ad is fetched and shown.
                        Navigation.RemovePage(this);
                        // GlobalInstance returns the single shared instance registered for
                        // IAdInterstitial.
                        adInterstitial = DependencyService.Get<IAdInterstitial>(DependencyFetchTarget.GlobalInstance);
                        adInterstitial.ShowAd();
                    }
                }
            };

            var mainLayout = new StackLayout
            {
                Children = {
                  enterName,
                  name,
                }
            };

            // Final order is the label, the entry, an optional banner, the Save button and an
            // optional second ad view.
            if (App.GoogleADEnabled)
            {
                var adBanner = new AdBanner
                {
                    Size = AdBanner.Sizes.Standardbanner,
                };
                mainLayout.Children.Add(adBanner);
            }

            mainLayout.Children.Add(saveOk);

            if (App.AmazonADEnabled)
            {
                var adFormsView = new MelsaTecAds();
                var adView = new StackLayout
                {
                    HeightRequest = 50,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.Fill,
                    BackgroundColor = Color.Transparent,
                };

                adView.Children.Add(adFormsView.GetControl());
                // The control is placed in the layout before its ad is requested.
                adFormsView.RetrieveAd();

                mainLayout.Children.Add(adView);
            }

            // The ScrollView lets the stacked content scroll when it is taller than the page.
            Content = new ScrollView { Content = mainLayout };
            saveOk.WidthRequest = Convert.ToInt32(this.Width * 0.75);

            #region backgroung image
            // Background image
            BackgroundImage = "BG_title.png";
            #endregion
        }
    }
}
