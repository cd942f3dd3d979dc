namespace RenneLor.Properties
{
	public static class Resources
	{
		public const string ApplicationName = "RenneLor";
		public const string DenominationsChart = "Denominations Chart";
		public const string DeleteRecord = "Delete Record";
		public const string OpenRecord = "Open Record";
		public const string Reset = "Reset";
		public const string OopsNo = "Oops, No";
		public const string OK = "OK";
	}
}
