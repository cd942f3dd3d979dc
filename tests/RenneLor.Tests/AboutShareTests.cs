using System;
using System.IO;
using System.Linq;
using Android.Content;
using Plugin.Connectivity;
using Plugin.DeviceInfo;
using Plugin.Share;
using Xamarin.Forms;
using Xunit;

namespace RenneLor.Tests
{
    public class AboutShareTests
    {
        const string PlayStore = "https://play.google.com/store/apps/details?id=com.melsatec.rennelor";

        static void TapOn(View view) => view.GestureRecognizers.Single().SendTapped(view);

        static Intent Sent(Intent chooser) => (Intent)chooser.Extras["android.intent.extra.INTENT"];

        [Fact]
        public void AboutShowsThreeTabsWhoseTapsOpenTheSitesAndTheInformationOnlineAndOffline()
        {
            var app = Phone.Calculator(new[] { 100, 500 }, new[] { 5 });
            Phone.Toolbar(Phone.Shown(app), "About");
            var about = Phone.Find<TabbedPage>(app.MainPage);
            Assert.Equal(new[] { "RenneLor", "Information", "MelsaTec" }, about.Children.Select(p => p.Title));
            Assert.Equal("icon_xl.png", ((FileImageSource)Phone.Find<Image>(Phone.Shown(app)).Source).File);
            Assert.EndsWith("Share your denominations chart in one tap.\n\n© MelsaTec", Phone.Label(Phone.Shown(app), "RenneLor counts your cash").Text);
            TapOn(Phone.Label(Phone.Shown(app), "www.rennelor.example"));

            about.CurrentPage = about.Children[1];
            var device = CrossDeviceInfo.Current;
            Assert.Equal("Device\nModel : " + device.Model + "\nManufacturer : " + device.Manufacturer + "\nOS version : " + device.Version + "\nOnline : Yes",
                Phone.Label(Phone.Shown(app), "Device").Text);
            var header = Phone.Label(Phone.Shown(app), "App version : ").Text;
            Assert.StartsWith("App version : 1.0.0\nBuild : 12\nThe licence expires on ", header);
            Assert.EndsWith("\nThe latest version is installed.", header);

            about.CurrentPage = about.Children[2];
            Assert.Contains("MelsaTec makes small apps for everyday work.\nWrite to us at support@melsatec.example", Phone.Screen(app));
            TapOn(Phone.Find<Image>(Phone.Shown(app)));
            TapOn(Phone.Label(Phone.Shown(app), "www.rennelor.example"));
            Assert.Equal(new[] { "https://www.rennelor.example/", "https://www.melsatec.example/", "https://www.rennelor.example/" },
                Device.OpenedUris.Select(u => u.OriginalString));

            // a validation stored another expiry and a newer version; the phone is off line
            DATABASE.UpdateExpiryDate(new DateTime(2024, 3, 5, 12, 0, 0));
            DATABASE.UpdateLatestVersionName("2.0", true);
            CrossConnectivity.Current.IsConnected = false;
            app = Phone.Start(newDevice: false);
            Phone.Toolbar(Phone.Shown(app), "About");
            about = Phone.Find<TabbedPage>(app.MainPage);
            about.CurrentPage = about.Children[1];
            Assert.EndsWith("\nOnline : No", Phone.Label(Phone.Shown(app), "Device").Text);
            Assert.EndsWith("\nBuild : 12\nThe licence expires on 05 Mar 2024\nA new version, 2.0, is available.",
                Phone.Label(Phone.Shown(app), "App version : ").Text);
        }

        [Fact]
        public void OpenShowsAnAlertOfflineAndOnlineTheCommuniqueWithLinksOpenedOutside()
        {
            var app = Phone.Calculator(new[] { 100, 500 }, new[] { 5 });
            var calculator = Phone.Shown(app);
            CrossConnectivity.Current.IsConnected = false;
            Phone.Toolbar(calculator, "Open");
            Assert.Equal(("Alert", "Internet connectivity is not available.", (string)null, "OK"), Page.Alerts.Single());
            Assert.Same(calculator, Phone.Shown(app));

            CrossConnectivity.Current.IsConnected = true;
            Phone.Toolbar(calculator, "Open");
            var page = Phone.Shown(app);
            Assert.Equal("Communique", page.Title);
            var web = Phone.Find<WebView>(page);
            var address = "https://calc-api.example/api/get_communique.php?ID=" + CrossDeviceInfo.Current.Id + "&PID=RENNELOR-ANDROID";
            Assert.Equal(address, ((UrlWebViewSource)web.Source).Url);

            var load = new WebNavigatingEventArgs(address);
            web.SendNavigating(load);
            web.SendNavigated(new WebNavigatedEventArgs(address));
            Assert.False(load.Cancel);
            Assert.False(Phone.Find<ProgressBar>(page).IsVisible);

            var links = new[] { "mailto:support@melsatec.example", PlayStore };
            foreach (var link in links)
            {
                var tap = new WebNavigatingEventArgs(link);
                web.SendNavigating(tap);
                Assert.True(tap.Cancel);
            }
            Assert.Equal(links, Device.OpenedUris.Select(u => u.OriginalString));
        }

        [Fact]
        public void ShareHandsTheAppMessageToTheShareSheetAndRateAndVisitSiteOpenTheirAddresses()
        {
            var calculator = Phone.Shown(Phone.Calculator(new[] { 100, 500 }, new[] { 5 }));
            Phone.Toolbar(calculator, "Share");
            var shared = CrossShare.Current.Shared.Single();
            Assert.Equal("RenneLor", shared.Title);
            Assert.Equal(new[] { "I count my cash with RenneLor, the cash denomination calculator.", "Get it on Google Play:", "RenneLor", "" },
                shared.Text.Split(Environment.NewLine));
            Assert.Equal(PlayStore, shared.Url);

            Phone.Toolbar(calculator, "Rate");
            Phone.Toolbar(calculator, "Visit Site");
            Assert.Equal(new[] { "https://support.example/", PlayStore }, Device.OpenedUris.Select(u => u.OriginalString));
        }

        [Fact]
        public void ExpiredVersionPageOpensAtStartWhenThisBuildIsInstalledAndTheLicenceEndsWithin30Days()
        {
            Phone.Calculator(new[] { 100, 500 }, new[] { 5 });
            DATABASE.UpdateExpiryDate(DateTime.Now.AddDays(10));
            Assert.StartsWith("Page: RenneLor", Phone.Screen(Phone.Start(newDevice: false)));

            DATABASE.UpdateInstalledVersion();
            var screen = Phone.Screen(Phone.Start(newDevice: false));
            Assert.Contains("This version of RenneLor has expired. Please install the latest version from the Play Store.", screen);
            Assert.Contains("(OK)", screen);
        }

        [Fact]
        public void AndroidShareStartsAChooserSendingTheMessageAndTheFileStoresFile()
        {
            Phone.Start();
            var path = DependencyService.Get<IFileStore>().GetFilePath();
            Assert.Equal(Path.Combine(global::Android.App.Application.DeviceFolder, "sdcard", "RenneLor.pdf"), path);

            DependencyService.Get<IShare>().Show("Denominations Chart", "100 x 2 = 200", path).Wait();
            var chooser = global::Android.App.Application.Context.StartedActivities.Single();
            Assert.Equal("android.intent.action.CHOOSER", chooser.Action);
            Assert.Equal("Denominations Chart", chooser.Extras["android.intent.extra.TITLE"]);
            Assert.True(chooser.Flags.HasFlag(ActivityFlags.NewTask));
            var send = Sent(chooser);
            Assert.Equal("android.intent.action.SEND", send.Action);
            Assert.Equal("application/pdf", send.Type);
            Assert.Equal("100 x 2 = 200", send.Extras["android.intent.extra.TEXT"]);
            Assert.Equal("file://" + path, send.Extras["android.intent.extra.STREAM"].ToString());
        }

        [Fact]
        public void AndroidShareTypesTheFileByItsExtensionAndSendsTextAloneWithNoFile()
        {
            Phone.Start();
            var share = DependencyService.Get<IShare>();
            foreach (var file in new[] { "/sdcard/Chart.PNG", "/sdcard/chart.csv", "" })
                share.Show("Chart", "the chart", file).Wait();
            var sent = global::Android.App.Application.Context.StartedActivities.Select(Sent).ToList();
            Assert.Equal(new[] { "image/png", "application/octetstream", "text/plain" }, sent.Select(s => s.Type));
            Assert.False(sent[2].Extras.ContainsKey("android.intent.extra.STREAM"));
            Assert.Equal("the chart", sent[2].Extras["android.intent.extra.TEXT"]);
        }
    }
}
