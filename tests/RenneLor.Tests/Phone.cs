using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Android.Gms.Ads;
using Plugin.Connectivity;
using Plugin.Share;
using RenneLor.Example;
using RenneLor.Server;
using Xamarin.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace RenneLor.Tests
{
    // The phone the tests use: a new device each time, the app started as the example starts it, and a user's hands.
    static class Phone
    {
        static string server;

        public static App Start(bool newDevice = true)
        {
            if (newDevice)
            {
                global::Android.App.Application.DeviceFolder = Path.Combine(Path.GetTempPath(), "rennelor-tests", Guid.NewGuid().ToString());
                Page.Alerts.Clear();
                Page.AlertAnswer = false;
                Device.OpenedUris.Clear();
                CrossShare.Current.Shared.Clear();
                InterstitialAd.Shown.Clear();
                global::Android.App.Application.Context.StartedActivities.Clear();
                CrossConnectivity.Current.IsConnected = true;
            }
            // a new process of the app
            App.CurrentDenomination = App.opennedTitle = App.opennedID = "";
            App.IsOpened = App.IsTallyEnabled = App.AmazonADEnabled = App.GoogleADEnabled = false;
            App.SystemBalance = 0;
            var app = new App();
            Forms.LoadApplication(app);
            return app;
        }

        /// <summary>Starts a new device and saves these denominations on its first-run page.</summary>
        public static App Calculator(int[] notes, int[] coins)
        {
            var app = Start();
            var settings = Shown(app);
            foreach (var note in notes)
                AddRow(settings, "Add Note Denominations", note);
            foreach (var coin in coins)
                AddRow(settings, "Add Coin Denominations", coin);
            Tap(settings, "Get Started!");
            return app;
        }

        public static void AddRow(Page settings, string addButton, int value)
        {
            Tap(settings, addButton);
            Rows(settings, addButton).Last().Text = value.ToString();
        }

        /// <summary>The value entries of the rows above that add button.</summary>
        public static List<Entry> Rows(Page settings, string addButton)
        {
            var button = Find<Button>(settings, b => b.Text == addButton);
            var root = (StackLayout)button.Parent;
            var box = (StackLayout)root.Children[root.Children.IndexOf(button) - 1];
            return box.Children.Select(row => (Entry)((StackLayout)row).Children[1]).ToList();
        }

        public static Page Shown(App app) => Program.Shown(app.MainPage);

        public static IEnumerable<Element> All(Element element) => new[] { element }.Concat(element.LogicalChildren.SelectMany(All));

        public static T Find<T>(Element root, Func<T, bool> match = null) where T : Element =>
            All(root).OfType<T>().First(match ?? (e => true));

        public static Label Label(Element root, string start) => Find<Label>(root, l => l.Text != null && l.Text.StartsWith(start));

        public static void Tap(Element root, string button) => Find<Button>(root, b => b.Text == button).SendClicked();

        public static void Toolbar(Page page, string item) => page.ToolbarItems.First(t => t.Text == item).Activate();

        /// <summary>The count entries of the calculator, notes then coins.</summary>
        public static List<Entry> Counts(Page calculator) => All(calculator).OfType<Entry>().Where(e => e.Parent is Grid).ToList();

        public static string Screen(App app) => Program.Describe(app.MainPage);

        public static void Until(Func<bool> condition, string what)
        {
            for (var waited = 0; !condition(); waited += 50)
            {
                if (waited > 15000)
                    throw new TimeoutException("Waited for " + what);
                Thread.Sleep(50);
            }
        }

        /// <summary>The server stand-in on a free port of this machine, with the app's server setting pointed at it.</summary>
        public static string Server()
        {
            if (server == null)
            {
                var app = ServerStub.Build(new[] { "--urls", "http://127.0.0.1:0" });
                app.StartAsync().Wait();
                server = app.Urls.First();
            }
            AppResources.ServerURL = server;
            return server;
        }
    }
}
