/*
 * Shows the app version and build, device details and online status. When a connection exists, it
 * then runs an ownership check synchronously before adding expiry and update notices. CommonTools
 * supplies every version and device value. DATABASE supplies the expiry and version data, which is
 * read only after the check has finished. The labels are placed in a scroll view with an optional
 * ad banner, and the header text is completed last.
 */
using System;
using System.Threading.Tasks;
using Plugin.Connectivity;
using Plugin.DeviceInfo;
using Xamarin.Forms;

namespace RenneLor
{
	public class AboutInfoTab : ContentPage
	{
		public AboutInfoTab() {
			Title = Resx.AppSettings.Information;

			CommonTools tools = new CommonTools();

			StackLayout stackLayout = new StackLayout();

			Label headerLable = new Label() {
				Margin = 14,
				HorizontalTextAlignment = TextAlignment.Center,
				FontSize = 70
			};

			Label detailLable = new Label() {
				Margin = 71,
				HorizontalTextAlignment = TextAlignment.Center,
				FontSize = 84
			};
			headerLable.Text = Resx.AppSettings.InfoAppVersion + tools.GetAppVersion();
			headerLable.Text += Resx.AppSettings.InfoAppBuild + tools.GetAppBuild();

			detailLable.Text = Resx.AppSettings.InfoDeviceModel;
			detailLable.Text += Resx.AppSettings.InfoDeviceBrand;
			detailLable.Text += Resx.AppSettings.InfoDeviceManufacturer + tools.GetDeviceModel();
			detailLable.Text += Resx.AppSettings.InfoDeviceCompany + tools.GetDeviceManufacturer();
			detailLable.Text += Resx.AppSettings.InfoDeviceKernel + tools.GetDeviceOSVersion();
			detailLable.Text += Resx.AppSettings.InfoOnlineStatus +
				(tools.IsConnected() ? Resx._Yes : Resx._No);

			stackLayout.Children.Add(headerLable);
			stackLayout.Children.Add(detailLable);

			if (App.AmazonADEnabled)
			{
				MelsaTecAds aad = new MelsaTecAds();
				StackLayout bannerLayout = new StackLayout()
				{
					HeightRequest = 24,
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

			// Check Internet
			if (tools.IsConnected())
			{
				headerLable.Text += Resx.AppSettings.VerifyingAppOwnership;
				// Wait blocks this constructor until the AppValidation constructor returns; the
				// created object itself is not kept.
				Task.Factory.StartNew(() =>
				{
					new AppValidation(false);
				}).Wait();
			}
			// Rebuilding the header from scratch replaces the verifying notice appended above.
			headerLable.Text = Resx.AppSettings.InfoAppVersion + tools.GetAppVersion();
			headerLable.Text += Resx.AppSettings.InfoAppBuild + tools.GetAppBuild();

			// Expiry Date/Time
			DateTime getExpiry = DATABASE.GetExpiryDate();
			// Convert.ToInt32 rounds each difference to whole days, so the expired notice shows
			// only when the stored expiry lies within about half a day of either fixed moment. For
			// example, 10 hours earlier gives 0.42 days, which rounds to 0, while 2 days earlier
			// gives 2 and shows the formatted expiry instead.
			int got = Convert.ToInt32((new DateTime(2019, 10, 15, 0, 0, 0) - getExpiry).TotalDays);
			int exp = Convert.ToInt32((new DateTime(2019, 10, 12, 20, 54, 46) - getExpiry).TotalDays);
			if (got == 0 || exp == 0)
			{
				headerLable.Text += Resx.AppSettings.InfoHasBeenExpired;
			}
			else
			{
				headerLable.Text += Resx.AppSettings.InfoWillBeExpired + getExpiry.ToString(Resx.AppSettings.InfoExpiryFormat);
			}

			if (DATABASE.IsNewVersionAvailable())
			{
				headerLable.Text += Resx.AppSettings.InfoNewVersionAvailable + DATABASE.NewVersionName() +
					Resx.AppSettings.InfoNewVersionTail;
			}
			else
			{
				headerLable.Text += Resx.AppSettings.InfoLatestVersionInstalled;
			}
		}
	}
}
