namespace RenneLor
{
	public static class Garvetia
	{
		public const string ApplicationName = "RenneLor";
		public const string Text = "I count my cash with RenneLor, the cash denomination calculator.";
		public const string Text1 = "Get it on Google Play:";
		public const string PublicPlayStoreLink = "https://play.google.com/store/apps/details?id=com.melsatec.rennelor";
		public const string DenominationsChartt = "Denominations Chart";
		public const string Coins = "Coins";
		public const string Alert = "Alert";
		public const string InternetConnectivityNotAvailable = "Internet connectivity is not available.";
		public const string Ok = "OK";
	}
}
