using Xunit;

namespace RenneLor.Tests
{
    public class StartTests
    {
        [Fact]
        public void NewDatabaseShowsDenominationsPageThenSavedOnesShowTheCalculator()
        {
            var screen = Phone.Screen(Phone.Start());
            Assert.StartsWith("Page: Select Denominations", screen);
            Assert.Contains("(Get Started!)", screen);

            Phone.Calculator(new[] { 100, 500 }, new[] { 5 });
            // Starting again with newDevice false must list the denominations given above, each
            // with an empty count and 0.00 total.
            screen = Phone.Screen(Phone.Start(newDevice: false));
            Assert.StartsWith("Page: RenneLor", screen);
            Assert.Contains("100 x [] = 0.00\n500 x [] = 0.00\n", screen);
            Assert.Contains("Denominations - Coins\n5 x [] = 0.00", screen);
        }
    }
}
