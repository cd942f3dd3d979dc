namespace RenneLor.Properties
{
	/// <summary>
	/// Fixed English UI strings kept as constants. Consts are copied into every assembly that uses
	/// them, so changing one means rebuilding those assemblies too.
	/// </summary>
	public static class Resources
	{
		public const string ApplicationName = "RenneLor";
		public const string DenominationsChart = "Denominations Chart";
		public const string DeleteRecord = "Delete Record";
		public const string OpenRecord = "Open Record";
		public const string Reset = "Reset";
		public const string OopsNo = "Oops, No";
		public const string OK = "OK";
		public const string Text = "I count my cash with RenneLor, the cash denomination calculator.";
		public const string Text1 = "Get it on Google Play:";
		public const string PublicPlayStoreLink = "https://play.google.com/store/apps/details?id=com.melsatec.rennelor";
		public const string Coins = "Coins";
		public const string Alert = "Alert";
		public const string InternetConnectivityNotAvailable = "Internet connectivity is not available.";
	}
}
