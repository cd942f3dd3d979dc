using System;
using System.Collections.Generic;
using System.Linq;
using Android.Gms.Ads;
using Plugin.Connectivity;
using RenneLor.Server;
using Xamarin.Forms;
using Xunit;

namespace RenneLor.Tests
{
    public class ServerTests
    {
        [Fact]
        public void ValidationIsRefusedWithServersReasonOnlineAndOfflineAndNoOpensCalculator()
        {
            Phone.Server();
            var app = Phone.Calculator(new[] { 100, 500 }, new[] { 5 });
            var page = Validation(app);
            Phone.Tap(page, "NO");
            Assert.IsType<AppValidation>(Phone.Shown(app));

            DATABASE.UpdateServerCommunicated();
            page = Validation(app);
            Phone.Tap(page, "SI");
            var text = Phone.Label(page, "PROCESANDO...");
            var shown = "";
            Phone.Until(() => (shown = text.Text).Contains("DEVICE MODEL: "), "the device lines");
            Assert.Contains("GUID: RENNELOR-ANDROID\nAPP VERSION: ", shown);
            Phone.Until(() => text.Text.Contains("Licence refused"), "the refusal");
            Assert.Equal(Constants.sever_unreachable_001 + "\nLicence refused: no licence for product RENNELOR-ANDROID on this server.", text.Text);
            Assert.Equal(new[] { "España", "Madrid", "Madrid", "28001" },
                new[] { DATABASE.GetSystemCountryName(), DATABASE.GetSystemRegionName(), DATABASE.GetSystemCityName(), DATABASE.GetSystemZipCode() });
            Assert.Equal(1, DATABASE.GetServerComFailedTimes());

            CrossConnectivity.Current.IsConnected = false;
            page = Validation(app);
            Phone.Tap(page, "SI");
            text = Phone.Label(page, "PROCESANDO");
            Phone.Until(() => DATABASE.GetServerComFailedTimes() == 2, "the failure counted");
            Assert.StartsWith("NO CONECTADO", text.Text);

            Phone.Tap(page, "NO");
            Assert.StartsWith("Page: RenneLor", Phone.Screen(app));
            Assert.Contains("100 x [] = 0.00\n500 x [] = 0.00\n", Phone.Screen(app));
        }

        [Fact]
        public void MoreThanThreeFailuresLockTheAppOnValidationThatIsRefused()
        {
            Phone.Server();
            Phone.Calculator(new[] { 100, 500 }, new[] { 5 });
            for (var i = 0; i < 3; i++)
                DATABASE.UpdateServerCommunicationFailed();
            Assert.IsType<MasterDetailedCalc>(((NavigationPage)Phone.Start(newDevice: false).MainPage).CurrentPage);

            DATABASE.UpdateServerCommunicationFailed();
            var app = Phone.Start(newDevice: false);
            Phone.Until(() => DATABASE.GetServerComFailedTimes() == 5, "the refused validation");
            Assert.Equal("España", DATABASE.GetSystemCountryName());
            var page = Assert.IsType<AppValidation>(Phone.Shown(app));
            Assert.Empty(Phone.All(page).OfType<Button>());
        }

        [Fact]
        public void HouseAdsShowOnCalculatorSettingsSaveSheetAndAboutAndTapCountsClick()
        {
            Phone.Server();
            Phone.Calculator(new[] { 100, 500 }, new[] { 5 });
            DATABASE.UpdateAdv(true, false, DateTime.Now);
            var app = Phone.Start(newDevice: false);
            var calculator = Phone.Shown(app);
            ShowsAd(calculator);
            var images = Phone.All(calculator).OfType<Image>().Select(i => (i.Source as UriImageSource)?.Uri?.ToString()).ToList();
            Assert.Contains("https://ads.example/img/rennelor-pro.png", images);
            Assert.Contains("https://ads.example/img/rennelor-pro-wide.png", images);

            var clicks = ServerStub.Clicks.GetValueOrDefault("house-any-1");
            var frame = Phone.Find<Frame>(calculator, f => f.GestureRecognizers.Any());
            frame.GestureRecognizers[0].SendTapped(frame);
            Assert.Equal("https://ads.example/rennelor-pro", Device.OpenedUris.Single().ToString());
            Phone.Until(() => ServerStub.Clicks.GetValueOrDefault("house-any-1") == clicks + 1, "the counted click");

            foreach (var (item, page) in new[] { ("Settings", typeof(DenominationSettings)), ("Save As", typeof(SaveNamePage)), ("About", typeof(AboutAppTab)) })
            {
                Phone.Toolbar(calculator, item);
                Assert.IsType(page, Phone.Shown(app));
                ShowsAd(Phone.Shown(app));
            }
        }

        [Fact]
        public void GoogleAdsStartedMoreThan72HoursBeforeShowBannersAndClearAsksForInterstitial()
        {
            Phone.Calculator(new[] { 100, 500 }, new[] { 5 });
            DATABASE.UpdateAdv(false, true, DateTime.Now.AddHours(-71));
            var calculator = Phone.Shown(Phone.Start(newDevice: false));
            Phone.Tap(calculator, "Clear");
            Assert.Empty(Phone.All(calculator).OfType<AdBanner>());
            Assert.Empty(InterstitialAd.Shown);

            DATABASE.UpdateAdv(false, true, DateTime.Now.AddHours(-73));
            var app = Phone.Start(newDevice: false);
            calculator = Phone.Shown(app);
            Assert.Equal(AdBanner.Sizes.LargeBanner, Phone.Find<AdBanner>(calculator).Size);
            Phone.Tap(calculator, "Clear");
            Assert.Single(InterstitialAd.Shown);
            foreach (var (item, page) in new[] { ("Save As", typeof(SaveNamePage)), ("Open", typeof(Communique)) })
            {
                Phone.Toolbar(calculator, item);
                Assert.IsType(page, Phone.Shown(app));
                Assert.NotEmpty(Phone.All(Phone.Shown(app)).OfType<AdBanner>());
            }
        }

        static Page Validation(App app)
        {
            app.MainPage = new NavigationPage(new AppValidation(false));
            app.MainPage.SendAppearing();
            return Phone.Shown(app);
        }

        static void ShowsAd(Page page) =>
            Phone.Until(() => Phone.All(page).OfType<Label>().Count(l => l.Text == "RenneLor Pro" || l.Text == "All the calculators, no waiting.") == 2,
                "the ad on " + page.Title);
    }
}
