/*
 * Shows a server-supplied ad inside a rounded, tilted frame. The constructor builds a grid holding
 * a title, a main image, promo text, a secondary image and a provider logo, and attaches one tap
 * handler to the title, the image and the frame. RetrieveAd fetches the ad fields on a background
 * task through RetrieveAdContents. Then, on the main thread, it either shows the frame and fills
 * it through UpdateContents or hides it. A tap opens the ad link and reports the click in the
 * background. Callers place the frame from GetControl into their layout before calling RetrieveAd.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RenneLor
{
    public class MelsaTecAds : View
    {
        /// <summary>
        /// The one control handed out; all ad views live in it, and its visibility shows whether
        /// the last fetch succeeded.
        /// </summary>
        Frame AdFrame;
        string linkURL = "";
        string Title, AdPromo, pimage, oimage;
        /// <summary>
        /// Stays empty until a fetch supplies an ID, and taps are ignored while it is empty.
        /// </summary>
        string adid = "";
        Label l;
        Image img;
        Label promo;
        Image imgothers;
        string ProviderLogoURL = "";
        Image adproviderLogo;

        public MelsaTecAds()
        {

            l = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 25,
                HeightRequest = 40,
                FontAttributes = FontAttributes.Bold
            };
            img = new Image
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                HeightRequest = 200,
                Aspect = Aspect.Fill
            };
            promo = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                TextColor = Color.Red,
                FontSize = 20
            };
            imgothers = new Image
            {
                WidthRequest = 100,
                HeightRequest = 40,
                VerticalOptions = LayoutOptions.End,
            };
            adproviderLogo = new Image
            {
                WidthRequest = 100,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.End
            };
            Grid Content = new Grid
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                ColumnSpacing = 4,
                RowSpacing = 8,
            };
            Content.ColumnDefinitions.Add(new ColumnDefinition());

            // Only rows 0 and 1 get explicit heights, 50 for the title and 200 for the main image.
            Content.RowDefinitions.Add(new RowDefinition { Height = 50 });
            Content.Children.Add(l, 0, 0);

            Content.RowDefinitions.Add(
               new RowDefinition { Height = new GridLength(200, GridUnitType.Absolute) });

            Content.Children.Add(img, 0, 1);
            Content.Children.Add(promo, 0, 2);
            Content.Children.Add(imgothers, 0, 3);
            Content.Children.Add(adproviderLogo, 0, 4);


            // A single recognizer is shared by the image, the title and the frame, so a tap on any
            // of them runs the same click handling.
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += OnTapGestureRecognizerTapped;
            img.GestureRecognizers.Add(tapGestureRecognizer);
            l.GestureRecognizers.Add(tapGestureRecognizer);
            AdFrame = new Frame { BackgroundColor = Color.White };
            AdFrame.Content = Content;
            AdFrame.Padding = 10;
            AdFrame.Margin = 20;
            AdFrame.CornerRadius = 20;

            Random r = new Random();

            // Starts tilt animations at random angles; Random.Next excludes its upper bound, so X
            // lands between 50 and 99 degrees over 2 s and Y between 20 and 39 over 3 s.
            AdFrame.RotateXTo(r.Next(50, 100), 2000);
            AdFrame.RotateYTo(r.Next(20, 40), 3000);
            AdFrame.GestureRecognizers.Add(tapGestureRecognizer);

        }

        public Frame GetControl()
        {
            return AdFrame;
        }
        protected void UpdateContents()
        {
            try
            {
                l.Text = Title;
                if (pimage.Substring(0, 4) != "http")

                    pimage = "https://" + pimage;

                img.Source = ImageSource.FromUri(new Uri(pimage));
                // The secondary image and logo addresses are used as given, so they must already
                // be absolute URIs or the Uri constructor throws.
                imgothers.Source = ImageSource.FromUri(new Uri(oimage));
                promo.Text = AdPromo;
                adproviderLogo.Source = ImageSource.FromUri(new Uri(ProviderLogoURL));

                Random r = new Random();

                // Every successful update re-tilts the frame to new random angles, X from 10 to 24
                // and Y from 30 to 44 degrees.
                AdFrame.RotateXTo(r.Next(10, 25), 4000);
                AdFrame.RotateYTo(r.Next(30, 45), 2000);
            }
            catch (Exception ex)
            {
            }
        }



        protected async Task<string> RetrieveAdContents()
        {
            CommonTools common = new CommonTools();


            // Request parameters are positional: an empty first entry, then the device ID, then
            // the country name.
            List<string> Params = new List<string>();
            List<string> liresult = new List<string>();
            Params.Add("");
            Params.Add(common.GetDeviceID());
            Params.Add(DATABASE.GetSystemCountryName());


            ClientCommunication getAds = new ClientCommunication(Messages.productValidationURL, Messages.strAds, "");
            liresult = await getAds.GetAdAsync(Params);


            // The reply is read as flag/value pairs. Each odd index 1 to 13 must be non-empty
            // before the even index after it is copied; for example, a non-empty liresult[3] lets
            // liresult[4] become pimage. Fields with an empty flag keep their earlier values.
            if (liresult[0] == Messages.liSucceed)
            {
                if (!string.IsNullOrEmpty(liresult[1]))
                    linkURL = liresult[2];

                if (!string.IsNullOrEmpty(liresult[3]))
                    pimage = liresult[4];

                if (!string.IsNullOrEmpty(liresult[5]))
                    oimage = liresult[6];

                if (!string.IsNullOrEmpty(liresult[7]))
                    Title = liresult[8];

                if (!string.IsNullOrEmpty(liresult[9]))
                    AdPromo = liresult[10];

                if (!string.IsNullOrEmpty(liresult[11]))
                    adid = liresult[12];

                if (!string.IsNullOrEmpty(liresult[13]))
                    ProviderLogoURL = liresult[14];

            }
            else
                return liresult[15]; //Message display to user



            return Messages.liSucceed;
        }

        void OnTapGestureRecognizerTapped(object sender, EventArgs args)
        {
            // Without an ad ID, nothing is opened and nothing is reported.
            if (adid == "")
                return;

            // The link opens first. The click report then runs on an unawaited background task, so
            // its outcome never reaches the user.
            Device.OpenUri(new Uri(linkURL));

            Task.Factory.StartNew(async () =>
            {
                CommonTools common = new CommonTools();

                List<string> Params = new List<string>();


                // The report sends the ad ID, the device ID, the ads key and the platform's
                // product ID, in that order.
                Params.Add(adid);
                Params.Add(common.GetDeviceID());
                Params.Add(Messages.strAds);
                Params.Add(App.GetProductID()); //productdsid


                ClientCommunication getAds = new ClientCommunication(Messages.productValidationURL, Messages.strAds, "");
                await getAds.AdClickedAsync(Params);
            });
        }

        public void RetrieveAd()
        {
            // Fetching runs off the UI thread, and every view change goes back through
            // BeginInvokeOnMainThread, since views must be changed on the main thread.
            Task.Factory.StartNew(async () =>
            {
                try
                {
                    string r = await RetrieveAdContents();
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (r == Messages.liSucceed)
                        {
                            AdFrame.IsVisible = true;
                            UpdateContents();
                        }
                        else
                        {
                            AdFrame.IsVisible = false;
                        }
                    });
                }
                catch (Exception ex)
                {
                    // Any exception while fetching, such as a reply list too short for the indexes
                    // read, hides the frame.
                    Device.BeginInvokeOnMainThread(() => AdFrame.IsVisible = false);
                }
            });
        }
    }

}
