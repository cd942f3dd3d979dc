namespace RenneLor
{
    public static class Messages
    {
        public static string productValidationURL => AppResources.ServerURL;
        public const string strAds = "MelsaTecAds";
        public const string liSucceed = "Success";
        public const string strError = "Error";
        public const string strOkButton = "OK";
        public const string strAppVersionExpired = "This version of RenneLor has expired. Please install the latest version from the Play Store.";

        // Device.RuntimePlatform names
        public const string Android = "Android";
        public const string iOS = "iOS";
        public const string windows = "Windows";
        public const string uwp = "UWP";

        public const string strProductionAndroid = "RENNELOR-ANDROID";
        public const string strProductioniOS = "RENNELOR-IOS";
        public const string strProductionWindows = "RENNELOR-WINDOWS";
    }
}
