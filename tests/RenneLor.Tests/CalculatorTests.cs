using System.Linq;
using Plugin.Share;
using Xamarin.Forms;
using Xunit;

namespace RenneLor.Tests
{
    public class CalculatorTests
    {
        static Button RowButton(Entry row, int index) => (Button)((StackLayout)row.Parent).Children[index];

        [Fact]
        public void FirstRunSavesTheRowsAsAddedMovedAndRemoved()
        {
            var app = Phone.Start();
            var settings = Phone.Shown(app);
            foreach (var note in new[] { 10, 50, 20 })
                Phone.AddRow(settings, "Add Note Denominations", note);
            Phone.AddRow(settings, "Add Coin Denominations", 2);
            var notes = Phone.Rows(settings, "Add Note Denominations");
            RowButton(notes[2], 2).SendClicked(); // up: 10, 20, 50
            RowButton(notes[0], 3).SendClicked(); // down: 20, 10, 50
            RowButton(notes[1], 4).SendClicked(); // remove: 20, 50
            Assert.Equal(new[] { "20", "50" }, Phone.Rows(settings, "Add Note Denominations").Select(e => e.Text));

            Phone.Tap(settings, "Get Started!");
            var screen = Phone.Screen(app);
            Assert.StartsWith("Page: RenneLor", screen);
            Assert.Contains("Denominations - Notes\n20 x [] = 0.00\n50 x [] = 0.00\nDenominations - Coins\n2 x [] = 0.00\n", screen);
            Assert.Single(((NavigationPage)app.MainPage).NavigationStack);
        }

        [Fact]
        public void SettingsShowsTheSavedDenominationsAndDoneRebuildsTheCalculator()
        {
            var app = Phone.Calculator(new[] { 100, 500 }, new[] { 5 });
            DATABASE.SaveCalcRecord("1,1|1", "sheet", 605);
            Phone.Toolbar(Phone.Shown(app), "Settings");
            var settings = Phone.Shown(app);
            Assert.Equal(new[] { "100", "500" }, Phone.Rows(settings, "Add Note Denominations").Select(e => e.Text));
            Assert.Equal(new[] { "5" }, Phone.Rows(settings, "Add Coin Denominations").Select(e => e.Text));

            Phone.Rows(settings, "Add Note Denominations")[1].Text = "200";
            Phone.Tap(settings, "Done");
            Assert.IsType<MainPage>(Phone.Shown(app));
            Assert.Contains("100 x [0] = 0\n200 x [0] = 0\nDenominations - Coins\n5 x [0] = 0\n", Phone.Screen(app));
            Assert.Null(DATABASE.GetCalcRecordList());

            // a cleared value is saved as 0; with the coin row removed, its old count is no longer totalled
            var page = Phone.Shown(app);
            Phone.Counts(page)[2].Text = "3";
            Phone.Toolbar(page, "Settings");
            settings = Phone.Shown(app);
            Phone.Rows(settings, "Add Note Denominations")[1].Text = "";
            RowButton(Phone.Rows(settings, "Add Coin Denominations")[0], 4).SendClicked();
            Phone.Tap(settings, "Done");
            Phone.Counts(page)[0].Text = "1";
            Assert.Contains("100 x [1] = 100\n0 x [0] = 0\nTotal Amount : 100\n", Phone.Screen(app));
        }

        [Fact]
        public void CountingGivesAmountsTotalAndWordsRefusesNonDigitsAndClears()
        {
            var app = Phone.Calculator(new[] { 100, 500 }, new[] { 5 });
            var page = Phone.Shown(app);
            var counts = Phone.Counts(page);
            counts[0].Text = "3";
            counts[1].Text = "2";
            counts[2].Text = "2";
            counts[2].Text = "2x";
            Assert.Equal("2", counts[2].Text);
            var screen = Phone.Screen(app);
            Assert.Contains("100 x [3] = 300\n500 x [2] = 1000\n", screen);
            Assert.Contains("Total Amount : 1310\nIn Figure : \nOne Thousand Three Hundred Ten-Only\n", screen);

            Phone.Tap(page, "Clear");
            Assert.All(counts, c => Assert.Equal("", c.Text));
            Assert.Contains("Total Amount : 0\n", Phone.Screen(app));
        }

        [Fact]
        public void AnIndianCountryGivesIndianWords()
        {
            var app = Phone.Calculator(new[] { 500 }, new int[0]);
            Phone.Toolbar(Phone.Shown(app), "Settings");
            var settings = Phone.Shown(app);
            Phone.Find<Picker>(settings).SelectedItem = "India";
            Phone.Tap(settings, "Done");
            Phone.Counts(Phone.Shown(app))[0].Text = "300";
            Assert.Contains("Total Amount : 150000\nIn Figure : \n               One Lakh Fifty Thousand\n", Phone.Screen(app));
        }

        [Fact]
        public void CountsSurviveLeavingTheCalculatorAndComingBack()
        {
            var app = Phone.Calculator(new[] { 100, 500 }, new[] { 5 });
            var page = Phone.Shown(app);
            Phone.Counts(page)[1].Text = "4";
            Phone.Toolbar(page, "About");

            app = Phone.Start(newDevice: false);
            Assert.Equal(new[] { "0", "4", "0" }, Phone.Counts(Phone.Shown(app)).Select(c => c.Text));
            Assert.Contains("Total Amount : 2000\n", Phone.Screen(app));
        }

        [Fact]
        public void CashTallyComparesTheCountedTotalWithTheSystemBalance()
        {
            var app = Phone.Calculator(new[] { 100 }, new int[0]);
            Phone.Toolbar(Phone.Shown(app), "Settings");
            var settings = Phone.Shown(app);
            Phone.Find<Switch>(settings).IsToggled = true;
            Phone.Tap(settings, "Done");
            var page = Phone.Shown(app);
            var screen = Phone.Screen(app);
            Assert.Contains("System Balance [0]\nTo The Point - Physical Cash:\n", screen);

            Phone.Find<Entry>(page, e => e.Parent is StackLayout).Text = "1000";
            foreach (var (count, result) in new[] { ("5", "Shortage : 500"), ("12", "Excess : 200"), ("10", "Tallied !") })
            {
                Phone.Counts(page)[0].Text = count;
                Phone.Find<Label>(page, l => l.Text == result);
            }
        }

        [Fact]
        public void SaveSharesTheDenominationsChart()
        {
            var app = Phone.Calculator(new[] { 100, 500 }, new[] { 5 });
            var page = Phone.Shown(app);
            Phone.Counts(page)[0].Text = "3";
            Phone.Toolbar(page, "Save");
            var shared = CrossShare.Current.Shared.Single();
            Assert.Equal("Denominations Chart", shared.Title);
            Assert.Equal("Denominations Chart\n100 x 3 = 300\n500 x  = 0\nCoins\n5 x  = 0\n\nTotal Amount : 300\n\nIn Figure : \nThree Hundred-Only", shared.Text);

            // no notes: the calculator, left under the first-run page, still counts and shares the coins
            app = Phone.Calculator(new int[0], new[] { 5 });
            page = Phone.All(app.MainPage).OfType<MainPage>().Single();
            Phone.Counts(page)[0].Text = "2";
            Phone.Toolbar(page, "Save");
            Assert.Equal("Denominations Chart\nCoins\n5 x 2 = 10\n\nTotal Amount : 10\n\nIn Figure : \nTen-Only", CrossShare.Current.Shared.Last().Text);
        }
    }
}
