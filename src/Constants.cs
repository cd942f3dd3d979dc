namespace RenneLor
{
    public static class Constants
    {
        // the server that ClientCommunication posts to, and its second address (AppCom uses none)
        public static string notificationTitle => AppResources.ServerURL;
        /// <summary>
        /// Read as the second address; being empty, it supplies no second server.
        /// </summary>
        public const string notificationMessage = "";

        public const int default_ValidateLapseAfterDays = 30;
        public const bool popModal = true;
        public const bool activateLicenseManually = true;
        public const bool validationButtonVisible = false;
        public const int CommonValue_noConnectionWait = 2000;
        public const string CommonValues_Folder_AND = "Android";
        /// <summary>
        /// Appended after another text, hence the leading space.
        /// </summary>
        public const string noConnectionMessage_O = " - sin conexión";
        public const string noConnectionMessage_N = "Conéctate a Internet y vuelve a intentarlo.";
        public const string sever_unreachable_001 = "EL SERVIDOR NO VALIDÓ LA LICENCIA";
        public const string sever_unreachable_002 = "ServerUnreachable";

        // the AppCom reply
        public const string RqSuccess = "Success";
        /// <summary>
        /// Positions of the fields in the AppCom reply, counting from the status at 0; RqSuccess is
        /// the status text compared against.
        /// </summary>
        public const int CCMap_AppComStatus = 0;
        public const int CCMap_AppComErrorMessage = 1;
        public const int CCMap_AppComAppVersion = 2;
        public const int CCMap_AppComForceSysUpdNotification = 3;
        public const int CCMap_AppComAdvEnabled = 4;
        public const int CCMap_AppComSupport = 5;
        public const int CCMap_AppComSupportValidityEnd = 6;
        public const int CCMap_AppComNotificationExpiresOn = 7;
    }
}
