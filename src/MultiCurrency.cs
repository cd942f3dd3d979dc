using System;
using Xamarin.Forms;

namespace RenneLor
{
	// Spells a whole amount in words: Indian numbering (crore, lakh) or international (billion, million).
	public class MultiCurrency
	{
		static readonly string[] Ones = { "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten",
			"Eleven", "Twelve", "Thirteen", "Fourteen", "Fifteen", "Sixteen", "Seventeen", "Eighteen", "Nineteen" };
		static readonly string[] Tens = { "", "", "Twenty", "Thirty", "Forty", "Fifty", "Sixty", "Seventy", "Eighty", "Ninety" };

		readonly (long Size, string Name)[] scales;

		public MultiCurrency(Criteria criteria)
		{
			scales = criteria == Criteria.Indian
				? new[] { (10000000L, "Crore"), (100000L, "Lakh"), (1000L, "Thousand"), (100L, "Hundred") }
				: new[] { (1000000000L, "Billion"), (1000000L, "Million"), (1000L, "Thousand"), (100L, "Hundred") };
		}

		/// <summary>
		/// A null string converts to 0 and gives "Zero". Text that is not a whole number throws
		/// FormatException.
		/// </summary>
		public string ConvertToWord(string number, Color color)
		{
			return Words(Convert.ToInt64(number));
		}

		/// <summary>
		/// Largest scale first, recursing on quotient and remainder. In Indian mode, 1234567 gives
		/// "Twelve Lakh Thirty Four Thousand Five Hundred Sixty Seven". In Indian mode, 10^9 gives
		/// "One Hundred Crore".
		/// </summary>
		string Words(long n)
		{
			foreach (var (size, name) in scales)
			{
				if (n >= size)
					return Words(n / size) + " " + name + (n % size > 0 ? " " + Words(n % size) : "");
			}
			if (n < 20)
				return Ones[n];
			return Tens[n / 10] + (n % 10 > 0 ? " " + Ones[n % 10] : "");
		}
	}
}
