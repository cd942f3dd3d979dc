using System;

namespace RenneLor
{
    /// <summary>
    /// SQL pieces and tag names for the SQLite store and the location reply, plus the int result
    /// codes the DATABASE methods return.
    /// </summary>
    public static class AppResources
    {
        // The one setting for the app's servers: this machine unless RENNELOR_SERVER names another.
        public static string ServerURL = Environment.GetEnvironmentVariable("RENNELOR_SERVER") ?? "http://127.0.0.1:5080";
        /// <summary>
        /// A computed property, so it always reflects the current ServerURL.
        /// </summary>
        public static string GetThisCountryNameURL => ServerURL + "/api/location";

        public const string GETDBIDENTIFIER = "renvevel.db";
        public const string GETAPPSETTINGS = "Select * from AppSettings";
        public const string GETDENOMINATIONLIST = "Select * from Denomination";
        /// <summary>
        /// Same query as GETDENOMINATIONLIST; the count is taken from the rows it returns.
        /// </summary>
        public const string GETDENONUMRECORDCOUNT = "Select * from Denomination";
        /// <summary>
        /// UPDCOUNTRYNAME_1 + name + UPDCOUNTRYNAME_2 forms one statement; SaveCountryname doubles
        /// single quotes in the name first.
        /// </summary>
        public const string UPDCOUNTRYNAME_1 = "Update AppSettings set CountryName = '";
        public const string UPDCOUNTRYNAME_2 = "'";
        /// <summary>
        /// The _1 to _6 pieces build the four updates in SaveDenominations: both lists, neither,
        /// notes only, coins only.
        /// </summary>
        public const string SAVEDENUPDSTATEMENT_1 = "Update AppSettings set NotesRenvevel = '";
        public const string SAVEDENUPDSTATEMENT_2 = "', CoinsRenvevel = '";
        public const string SAVEDENUPDSTATEMENT_3 = "'";
        public const string SAVEDENUPDSTATEMENT_4 = "Update AppSettings set NotesRenvevel = '', CoinsRenvevel = ''";
        public const string SAVEDENUPDSTATEMENT_5 = "', CoinsRenvevel = ''";
        public const string SAVEDENUPDSTATEMENT_6 = "Update AppSettings set NotesRenvevel = '', CoinsRenvevel = '";
        /// <summary>
        /// DELETERECORDSTR + id + DELETERECORDSTT; DeleteRecord doubles quotes in the id.
        /// </summary>
        public const string DELETERECORDSTR = "Delete from Denomination where ID = '";
        public const string DELETERECORDSTT = "'";
        /// <summary>
        /// Comma-separated, ascending; a newly inserted settings row starts with these lists.
        /// </summary>
        public const string NOTES_CALC_DEFAULT = "1,2,5,10,20,50,100,200,500,1000,2000";
        public const string COINS_CALC_DEFAULT = "1,2,5,10";
        public const string COMMA = ",";
        public const string DOT = ".";
        public const string EMPTYSTRING = "";

        // tags of the location reply
        public const string SYSCOUNTRYNAME = "CountryName";
        public const string RGNNAME = "RegionName";
        public const string CITYNAME = "City";
        public const string ZIPCDE = "ZipCode";

        // result codes
        public const int OK = 1;
        /// <summary>
        /// Every failure code is negative; OK is 1.
        /// </summary>
        public const int ERRORSTATE = -1;
        public const int UPDATEFIAL = -2;
        public const int EXPIED = -3;
        public const int ARGUMENT_EXCEPTION = -4;
        public const int STORING_COUNTRY_FAILED = -5;
        public const int STORING_RECORD_FAILD = -6;
        public const int COUNTRYNAMEUPDTFAILD = -7;
        public const int NORECORD = -8;
        public const int EXCEPTION = -9;
    }
}
