using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;
using Xunit;

namespace RenneLor.Tests
{
    public class RuleTests
    {
        [Fact]
        public void ExtractDenominationsSplitsOnCommasSkippingEmptyParts()
        {
            var settings = new AppSettings();
            Assert.Equal(new[] { 1, 20, 500 }, settings.ExtractDenominations("1,20,500"));
            Assert.Equal(new[] { 5, 7 }, settings.ExtractDenominations(",5,,7,"));
            Assert.Null(settings.ExtractDenominations(null));
            Assert.Null(settings.ExtractDenominations(",,"));
            Assert.Throws<FormatException>(() => settings.ExtractDenominations("5,x"));
        }

        [Fact]
        public void AmountsInIndianAndInternationalWords()
        {
            Assert.Equal("Zero", FinancialTools.GetAmountinWords(0));
            Assert.Equal("Fifteen", FinancialTools.GetAmountinWords(15));
            Assert.Equal("Forty", FinancialTools.GetAmountinWords(40));
            Assert.Equal("One Hundred Ninety Nine", FinancialTools.GetAmountinWords(199));
            Assert.Equal("Twelve Lakh Thirty Four Thousand Five Hundred Sixty Seven", FinancialTools.GetAmountinWords(1234567));
            Assert.Equal("One Thousand Two Hundred Thirty Four Crore Five Lakh", FinancialTools.GetAmountinWords(12340500000));

            var international = new MultiCurrency(Criteria.Foreign);
            Assert.Equal("One Million Two Hundred Thirty Four Thousand Five Hundred Sixty Seven", international.ConvertToWord("1234567", Color.Brown));
            Assert.Equal("One Hundred Thousand", international.ConvertToWord("100000", Color.Brown));
            Assert.Equal("Twelve Billion Three Hundred Forty Million Five Hundred Thousand", international.ConvertToWord("12340500000", Color.Brown));
        }

        [Fact]
        public void CountriesGiveTheirOwnLanguageAndRegion()
        {
            var countries = new CountryDetails();
            foreach (var (country, culture) in new[] { ("Francia", "French (France)"), ("Latvia", "Latvian (Latvia)"), ("Mongolia", "Mongolian (Mongolia)"), ("Malasia", "Malay (Malaysia)"), ("Serbia", "Serbian (Serbia)") })
                Assert.Equal(culture, new CultureInfo(countries.getCountryCulture(country)).EnglishName);
        }

        [Fact]
        public void SavedCountsStringIsWrittenOnLeavingAndReadBackWhenASheetOpens()
        {
            var app = Phone.Calculator(new[] { 100, 500 }, new[] { 5 });
            Phone.Counts(Phone.Shown(app))[0].Text = "3";
            Phone.Toolbar(Phone.Shown(app), "About");
            Assert.Equal("3,0|0", DATABASE.GetTempString());

            DATABASE.SaveCalcRecord("4,5", "notes only");
            DATABASE.SaveCalcRecord("4|1", "notes that do not fit");
            var master = (MasterDetailPage)((NavigationPage)app.MainPage).NavigationStack[0];
            foreach (var (row, counts) in new[] { (0, "4,5,"), (1, ",,1") })
            {
                master.IsPresented = true;
                Phone.Find<ListView>(master.Master).NotifyRowTapped(row);
                Assert.Equal(counts, string.Join(",", Phone.Counts(Phone.Shown(app)).Select(c => c.Text)));
            }
        }
    }
}
