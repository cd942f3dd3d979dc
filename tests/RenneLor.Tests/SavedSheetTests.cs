using System;
using System.Linq;
using Android.Gms.Ads;
using Xamarin.Forms;
using Xunit;

namespace RenneLor.Tests
{
    public class SavedSheetTests
    {
        static readonly string SavedOn = "Saved On : " + DateTime.Now.ToString("MM-dd-yyyy");

        // Types these counts (notes then coins) on the calculator and saves them as a sheet by that name.
        static void SaveAs(App app, string name, params string[] counts)
        {
            var calculator = Phone.Shown(app);
            var entries = Phone.Counts(calculator);
            for (var i = 0; i < counts.Length; i++)
                entries[i].Text = counts[i];
            Phone.Toolbar(calculator, "Save As");
            Phone.Find<Entry>(Phone.Shown(app)).Text = name;
            Phone.Tap(Phone.Shown(app), "Save");
        }

        // Opens the master and reads its rows: title, saved date, "Total Amt : " and total.
        static string[] SavedList(App app, out ListView list)
        {
            var mdc = (MasterDetailPage)((NavigationPage)app.MainPage).CurrentPage;
            mdc.IsPresented = true;
            list = Phone.Find<ListView>(mdc.Master);
            return list.TemplatedItems.Select(row => string.Join("|", Phone.All(row).OfType<Label>().Select(l => l.Text))).ToArray();
        }

        static string[] Counts(Page calculator) => Phone.Counts(calculator).Select(e => e.Text).ToArray();

        static string[] Titles() => (DATABASE.GetCalcRecordList() ?? new Denomination[0]).Select(d => d.Title).ToArray();

        [Fact]
        public void SaveAsStoresTheCountsAndTotalAndAsksForAnInterstitialButNotWithoutAName()
        {
            var app = Phone.Calculator(new[] { 100, 500 }, new[] { 5 });
            SaveAs(app, "", "2", "1", "3");
            var savePage = Phone.Shown(app);
            Assert.Equal("Save Sheet", savePage.Title);
            Assert.Equal(("Save Sheet", "Please enter a name for your sheet."), (Page.Alerts.Single().Title, Page.Alerts.Single().Message));
            Assert.Null(DATABASE.GetCalcRecordList());
            Assert.Empty(InterstitialAd.Shown);

            Phone.Find<Entry>(savePage).Text = "Till A";
            Phone.Tap(savePage, "Save");
            var calculator = Phone.Shown(app);
            Assert.IsType<MainPage>(calculator);
            Assert.Equal(new[] { "2", "1", "3" }, Counts(calculator));
            Assert.NotNull(Phone.Label(calculator, "Total Amount : 715"));
            var sheet = DATABASE.GetCalcRecordList().Single();
            Assert.Equal(("Till A", "2,1|3", 715L), (sheet.Title, sheet.RenvevelList, sheet.Amount));
            Assert.Single(InterstitialAd.Shown);
            Assert.Single(Page.Alerts);
        }

        [Fact]
        public void SavedListShowsTitleDateAndTotalCuttingTitlesLongerThan15()
        {
            var app = Phone.Calculator(new[] { 100, 500 }, new[] { 5 });
            SaveAs(app, "Morning till 15", "1", "0", "0");
            SaveAs(app, "Evening till 16!", "0", "2", "4");

            Assert.Equal(new[]
            {
                "Morning till 15|" + SavedOn + "|Total Amt : |100",
                "Evening till...|" + SavedOn + "|Total Amt : |1020"
            }, SavedList(app, out _));
        }

        [Fact]
        public void TappingASavedSheetOpensItsCountsWithItsTitleAndDeleteRecord()
        {
            var app = Phone.Calculator(new[] { 100, 500 }, new[] { 5 });
            SaveAs(app, "Till A", "2", "1", "3");
            SaveAs(app, "Till B", "9", "9", "9"); // the calculator now holds other counts than Till A's

            SavedList(app, out var list);
            list.NotifyRowTapped(0);
            var screen = Phone.Screen(app);
            Assert.Contains("Till A - Balance : [0]\n", screen);
            Assert.Contains("100 x [2] = 200\n500 x [1] = 500\n", screen);
            Assert.Contains("5 x [3] = 15\nTotal Amount : 715\n", screen);
            Assert.Contains("(Clear) (Delete Record)", screen);
        }

        [Fact]
        public void DeleteRecordRemovesTheOpenSheetAndClearsTheCalculatorOnlyAfterYes()
        {
            var app = Phone.Calculator(new[] { 100, 500 }, new[] { 5 });
            SaveAs(app, "Till A", "2", "1", "3");
            SaveAs(app, "Till B", "0", "0", "1");
            SavedList(app, out var list);
            list.NotifyRowTapped(0);
            var calculator = Phone.Shown(app);

            Phone.Tap(calculator, "Delete Record");
            Assert.Equal("Do you wish to delete the record Till A", Page.Alerts.Last().Message);
            Assert.Equal(new[] { "Till A", "Till B" }, Titles());
            Assert.Equal(new[] { "2", "1", "3" }, Counts(calculator));

            Page.AlertAnswer = true;
            Phone.Tap(calculator, "Delete Record");
            Assert.Equal(new[] { "Till B" }, Titles());
            Assert.Equal(new[] { "", "", "" }, Counts(calculator));
            Assert.NotNull(Phone.Label(calculator, "Total Amount : 0"));
            Assert.False(Phone.Find<Button>(calculator, b => b.Text == "Delete Record").IsVisible);
            Assert.Equal(new[] { "Till B|" + SavedOn + "|Total Amt : |5" }, SavedList(app, out _));
        }

        [Fact]
        public void ResetAppDeletesEverySavedSheetOnlyAfterYes()
        {
            var app = Phone.Calculator(new[] { 100, 500 }, new[] { 5 });
            SaveAs(app, "Till A", "2", "1", "3");
            SaveAs(app, "Till B", "0", "0", "1");
            var calculator = Phone.Shown(app);

            Phone.Toolbar(calculator, "Reset App");
            Assert.Equal("Do you wish to delete all Denominations and reset ?", Page.Alerts.Last().Message);
            Assert.Equal(new[] { "Till A", "Till B" }, Titles());

            Page.AlertAnswer = true;
            Phone.Toolbar(calculator, "Reset App");
            Assert.Empty(Titles());
            Assert.Empty(SavedList(app, out _));
        }
    }
}
