namespace RenneLor
{
	public static class Resx
	{
		public const string _Yes = "Yes";
		public const string _No = "No";

		public static class AppSettings
		{
			public const string About = "About";
			public const string AppCaption = "RenneLor";
			public const string IconXL = "icon_xl.png";
			public const string IconSAB = "icon_sab.png";
			public const string BackgroundImage = "background.jpg";
			public const string Description = "RenneLor counts your cash note by note and coin by coin.\n";
			public const string Languages = "Amounts are shown in the format of your country.\n";
			public const string Features = "Totals in figures and in words, cash tally against the system balance, saved sheets.\n";
			public const string Highlights = "Share your denominations chart in one tap.\n";
			public const string AboutFooter = "\n© MelsaTec";
			public const string Website = "www.rennelor.example";
			public const string WebsiteLive = "https://www.rennelor.example/";
			public const string WebsiteSAB = "https://www.melsatec.example/";
			public const string AppSAB = "MelsaTec";
			public const string SAB_Description = "MelsaTec makes small apps for everyday work.\n";
			public const string SAB_Info1 = "Write to us at support@melsatec.example\n";
			public const string SAB_Info2 = "Visit us for our other apps.\n";
			public const string Information = "Information";
			public const string InfoAppVersion = "App version : ";
			public const string InfoAppBuild = "\nBuild : ";
			public const string InfoDeviceModel = "Device";
			public const string InfoDeviceBrand = "\n";
			public const string InfoDeviceManufacturer = "Model : ";
			public const string InfoDeviceCompany = "\nManufacturer : ";
			public const string InfoDeviceKernel = "\nOS version : ";
			public const string InfoOnlineStatus = "\nOnline : ";
			public const string VerifyingAppOwnership = "\nVerifying app ownership...";
			public const string InfoHasBeenExpired = "\nThe licence has expired.";
			public const string InfoWillBeExpired = "\nThe licence expires on ";
			public const string InfoExpiryFormat = "dd MMM yyyy";
			public const string InfoNewVersionAvailable = "\nA new version, ";
			public const string InfoNewVersionTail = ", is available.";
			public const string InfoLatestVersionInstalled = "\nThe latest version is installed.";
		}
	}
}
