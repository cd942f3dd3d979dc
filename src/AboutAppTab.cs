/*
 * Builds a scrollable page with a large icon, a description joined from several resource strings,
 * and a tappable website label that opens an address through Device.OpenUri. When the app-wide ad
 * flag is set, a fixed-height banner holding the ads control is appended and RetrieveAd is called
 * after the control is in the layout. The stack is then wrapped in a scroll view and set as the
 * page content over the background image.
 */
using System;
using Xamarin.Forms;

namespace RenneLor
{
	public class AboutAppTab : ContentPage
	{
		public AboutAppTab() {
			Title = Resx.AppSettings.AppCaption;

			StackLayout stackLayout = new StackLayout() {
				HorizontalOptions = LayoutOptions.Center
			};

			Image image = new Image() {
				Aspect = Aspect.AspectFit,
				Source = Resx.AppSettings.IconXL,
				HeightRequest = 4,
				Margin = 12
			};

			Label label = new Label() {
				Margin = 20,
				HorizontalTextAlignment = TextAlignment.Center,
				FontSize = 32
			};
			// The resource pieces are joined with no separator, so any line breaks and spacing
			// must come from the strings themselves.
			label.Text = Resx.AppSettings.Description;
			label.Text += Resx.AppSettings.Languages;
			label.Text += Resx.AppSettings.Features;
			label.Text += Resx.AppSettings.Highlights;
			label.Text += Resx.AppSettings.AboutFooter;

			stackLayout.Children.Add(image);
			stackLayout.Children.Add(label);

			Label url = new Label() {
				Text = Resx.AppSettings.Website,
				HorizontalTextAlignment = TextAlignment.Center,
				FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
			};
			var tapTarget = new TapGestureRecognizer();
			tapTarget.Tapped += (s, e) =>
			{
				// new Uri throws if WebsiteLive is not an absolute address, and that exception
				// would be raised inside the tap handler.
				Device.OpenUri(new Uri(Resx.AppSettings.WebsiteLive));
			};
			url.GestureRecognizers.Add(tapTarget);
			stackLayout.Children.Add(url);

			if (App.AmazonADEnabled)
			{
				MelsaTecAds aad = new MelsaTecAds();
				StackLayout bannerLayout = new StackLayout()
				{
					HeightRequest = 48,
					VerticalOptions = LayoutOptions.StartAndExpand,
					HorizontalOptions = LayoutOptions.Fill,
					BackgroundColor = Color.Transparent
				};
				bannerLayout.Children.Add(aad.GetControl());
				stackLayout.Children.Add(bannerLayout);

				aad.RetrieveAd();
			}

			ScrollView scroll = new ScrollView();
			scroll.Content = stackLayout;
			Content = scroll;
			BackgroundImage = Resx.AppSettings.BackgroundImage;
		}
	}
}
