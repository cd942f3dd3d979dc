using Xamarin.Forms;

namespace RenneLor
{
	public static class FinancialTools
	{
		// The amount in Indian words (crore, lakh, thousand, hundred).
		public static string GetAmountinWords(long amount)
		{
			// The amount goes in as its digits, e.g. 150000 becomes "150000".
			return new MultiCurrency(Criteria.Indian).ConvertToWord(amount.ToString(), Color.Black);
		}
	}
}
