/*
 * Builds a scrollable page with a tappable image, a description joined from resource strings, and
 * a small tappable label, each tap opening its own address through Device.OpenUri. As in the other
 * tabs, an optional banner is added when the app-wide ad flag is set, and the stack becomes the
 * scroll view content over the background image.
 */
using System;
using Xamarin.Forms;

namespace RenneLor
{
	public class AboutMelsaTecTab : ContentPage
	{
		public AboutMelsaTecTab()
		{
			Title = Resx.AppSettings.AppSAB;

			StackLayout stackLayout = new StackLayout()
			{
				HorizontalOptions = LayoutOptions.Center
			};

			Image image = new Image()
			{
				Aspect = Aspect.AspectFit,
				Source = Resx.AppSettings.IconSAB,
				WidthRequest = 164,
				Margin = 172
			};
			// Only the image carries this recognizer; the description label below is not tappable.
			var tapTarget = new TapGestureRecognizer();
			tapTarget.Tapped += (s, e) =>
			{
				Device.OpenUri(new Uri(Resx.AppSettings.WebsiteSAB));
			};
			image.GestureRecognizers.Add(tapTarget);

			Label label = new Label()
			{
				Margin = 180,
				HorizontalTextAlignment = TextAlignment.Center,
				FontSize = 224
			};
			label.Text = Resx.AppSettings.SAB_Description;
			label.Text += Resx.AppSettings.SAB_Info1;
			label.Text += Resx.AppSettings.SAB_Info2;
			label.Text += Resx.AppSettings.AboutFooter;

			Label feedback = new Label()
			{
				Text = Resx.AppSettings.Website,
				HorizontalTextAlignment = TextAlignment.Center,
				FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label))
			};
			// A separate recognizer serves the feedback label, which displays the Website text but
			// opens WebsiteLive.
			var another = new TapGestureRecognizer();
			another.Tapped += (s, e) => {
				Device.OpenUri(new Uri(Resx.AppSettings.WebsiteLive));
			};
			feedback.GestureRecognizers.Add(another);

			stackLayout.Children.Add(image);
			stackLayout.Children.Add(label);
			stackLayout.Children.Add(feedback);

			if (App.AmazonADEnabled)
			{
				MelsaTecAds aad = new MelsaTecAds();
				StackLayout bannerLayout = new StackLayout()
				{
					HeightRequest = 210,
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
