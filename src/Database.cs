/*
 * Reads and writes the app's local SQLite settings and saved records through static methods, most
 * of which follow one pattern: get a fresh connection from the platform IDataBase service, ensure
 * the table exists, run a query held in AppResources, work on the first AppSettings row or on
 * Denomination rows, and close the connection in finally. No state is kept between calls. Most
 * AppSettings writers change nothing until a settings row exists, and the Insert of that row
 * appears only in GetCountryName and GetDenominations. Database errors are caught: readers return
 * fallback values and writers return status codes. Date setters convert to UTC and getters convert
 * back to local time.
 */
using Xamarin.Forms;
using System;
using System.Xml;
using System.Linq;
using SQLite;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RenneLor
{
    /// <summary>
    /// All members are static and the constructor does nothing, so no instance state is involved;
    /// each call reaches the database on its own.
    /// </summary>
    public class DATABASE:ContentPage
    {
        public DATABASE()
        {
        }


        /// <summary>
        /// Downloads an XML document from the country-name URL, copies four elements from it into
        /// the first AppSettings row and saves that row with one Update. It returns ERRORSTATE
        /// without a connection and UPDATEFIAL when no row exists, where the other updaters report
        /// OK. It returns EXPIED for any exception, whether from the download, the XML parse or a
        /// missing element.
        /// </summary>
        public static int UpdateLocationAddress()
        {
            XmlDocument resp = new XmlDocument();
            try
            {
                string xml = "";
                // The lambda is marked async but contains no await, so it blocks on .Result and
                // runs to the end before the outer task completes; t.Wait therefore returns only
                // after xml has been assigned. A failed download is captured in the lambda's own
                // inner task rather than thrown by Wait, so xml keeps its initial value when
                // LoadXml runs.
                Task t = Task.Factory.StartNew(async () =>
                {
                    ClientCommunication cc = new ClientCommunication("","","");
                    xml = cc.ReadWebResponseStringAsync(AppResources.GetThisCountryNameURL).Result;
                });
                t.Wait();

                // A parse failure here goes to the outer catch before any connection is opened, so
                // there is nothing to close.
                resp.LoadXml(xml);
                SQLiteConnection conn = null;
                try
                {
                    // DependencyFetchTarget.NewInstance makes the service build a new IDataBase
                    // implementation for this call instead of returning a shared one. The
                    // connection it hands back is closed in the finally block below.
                    conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                    if (conn == null)
                    {
                        return AppResources.ERRORSTATE;
                    }
                    // CreateTable creates the AppSettings table when it is missing and otherwise
                    // leaves it in place. Every method that queries the table repeats this call,
                    // so a first run on an empty database does not fail on the query.
                    var i = conn.CreateTable<AppSettings>();

                    List<AppSettings> list;
                    // Only list[0] is read or written anywhere in this class, so any further rows
                    // the query returns are ignored.
                    list = conn.Query<AppSettings>(AppResources.GETAPPSETTINGS);
                    if (list.Count() < 1)
                    {
                        return AppResources.UPDATEFIAL;
                    }
                    // GetElementsByTagName collects matches anywhere in the document, and only the
                    // first match is used. When a tag is absent, nl[0] is null and InnerText
                    // throws, so the inner catch returns EXPIED before Update runs. The row
                    // therefore gets either all four values or none of them.
                    XmlNodeList nl = resp.GetElementsByTagName(AppResources.SYSCOUNTRYNAME);
                    list[0].SystemCountryName = nl[0].InnerText;


                    nl = resp.GetElementsByTagName(AppResources.RGNNAME);
                    list[0].RegionName = nl[0].InnerText;


                    nl = resp.GetElementsByTagName(AppResources.CITYNAME);
                    list[0].City = nl[0].InnerText;


                    nl = resp.GetElementsByTagName(AppResources.ZIPCDE);
                    list[0].ZipCode = nl[0].InnerText;

                    // One Update writes the whole row, matched by its primary key; the
                    // affected-row count in k is not checked.
                    int k = conn.Update(list[0], typeof(AppSettings));
                    return AppResources.OK;

                }
                catch (Exception exx)
                {
                    // Covers the database work and missing elements; the finally block still
                    // closes the connection after this return.
                    return AppResources.EXPIED;
                }
                finally
                {
                    if (conn != null)
                    {
                        conn.Close();
                    }
                }
            }
            catch (Exception exx)
            {
                return AppResources.EXPIED;
            }
        }


        /// <summary>
        /// Returns the stored ProductExpiryDate in local time. Each failure mode yields its own
        /// fixed date: one for no connection, another for an empty table and a third for an
        /// exception, so a caller can tell the cases apart only by comparing against those exact
        /// values.
        /// </summary>
        public static DateTime GetExpiryDate()
        {
            SQLiteConnection conn = null;
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return new DateTime(2014, 12, 12, 0, 0, 0);
                }
                var i = conn.CreateTable<AppSettings>();

                List<AppSettings> list;
                list = conn.Query<AppSettings>(AppResources.GETAPPSETTINGS);
                if (list.Count() == 0)
                {
                    return new DateTime(2015, 1, 1, 0, 0, 0);
                }

                // UpdateExpiryDate stores the value after ToUniversalTime, so ToLocalTime here
                // turns it back into the device's time zone.
                DateTime d = list[0].ProductExpiryDate;
                return  list[0].ProductExpiryDate.ToLocalTime();

             
            }
            catch (Exception exx)
            {
                return new DateTime(2016, 1, 1, 0, 0, 0);
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Reads GoogleAdsFrom, which UpdateAdv writes in UTC, and returns it in local time. As in
        /// GetExpiryDate, no connection, no row and an exception each get their own fixed date
        /// instead of an exception.
        /// </summary>
        public static DateTime GoogleAdsStartFrom()
        {
            SQLiteConnection conn = null;
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return new DateTime(2020, 1, 1, 0, 0, 0);
                }
                conn.CreateTable<AppSettings>();

                List<AppSettings> list;
                list = conn.Query<AppSettings>(AppResources.GETAPPSETTINGS);
                if (list.Count() == 0)
                {
                    return new DateTime(2021, 1, 1, 0, 0, 0);
                }

                // The conversion mirrors the ToUniversalTime in UpdateAdv; for example, a start
                // time saved on a device at UTC+2 is stored two hours earlier and comes back
                // shifted forward by two hours.
                return list[0].GoogleAdsFrom.ToLocalTime();


            }
            catch (Exception exx)
            {
                return new DateTime(2022, 1, 1, 0, 0, 0);
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Returns the flag last stored by UpdateLatestVersionName. A missing connection, an empty
        /// table or an exception all give false, so an error reads the same as no new version.
        /// </summary>
        public static bool IsNewVersionAvailable()
        {
            SQLiteConnection conn = null;
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return false;
                }
                conn.CreateTable<AppSettings>();

                List<AppSettings> list;
                list = conn.Query<AppSettings>(AppResources.GETAPPSETTINGS);
                if (list.Count() == 0)
                {
                    return false;
                }


                return list[0].IsNewVersionAvailable;


            }
            catch (Exception exx)
            {
                return false;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
        }
    
        /// <summary>
        /// Returns the build number saved by UpdateInstalledVersion. 0 stands for no connection, no
        /// row and any exception, so it cannot be told apart from a stored zero.
        /// </summary>
        public static int GetInstalledVersion()
        {
            SQLiteConnection conn = null;
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return 0;
                }
                var i = conn.CreateTable<AppSettings>();

                List<AppSettings> list;
                list = conn.Query<AppSettings>(AppResources.GETAPPSETTINGS);
                if (list.Count() == 0)
                {
                    return 0;
                }


                return list[0].installedversion;


            }
            catch (Exception exx)
            {
                return 0;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Returns LatestVersionName exactly as stored, with no IsNullOrEmpty check as in the
        /// location getters, so a null column comes back as null. Every failure path returns an
        /// empty string.
        /// </summary>
        public static string NewVersionName()
        {
            SQLiteConnection conn = null;
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return "";
                }
                conn.CreateTable<AppSettings>();

                List<AppSettings> list;
                list = conn.Query<AppSettings>(AppResources.GETAPPSETTINGS);
                if (list.Count() == 0)
                {
                    return "";
                }


                return list[0].LatestVersionName;


            }
            catch (Exception exx)
            {
                return "";
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Reads the CashTally flag written by UpdateCashTally; every failure path returns false,
        /// the same as a disabled flag.
        /// </summary>
        public static bool IsCashTallyEnabled()
        {
            SQLiteConnection conn = null;
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return false;
                }
                conn.CreateTable<AppSettings>();

                List<AppSettings> list;
                list = conn.Query<AppSettings>(AppResources.GETAPPSETTINGS);
                if (list.Count() == 0)
                {
                    return false;
                }


                return list[0].CashTally;


            }
            catch (Exception exx)
            {
                return false;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Reads AmaZonAds, which UpdateAdv sets together with GoogleAds and GoogleAdsFrom; every
        /// failure path returns false.
        /// </summary>
        public static bool IsAmazonAdsEnabled()
        {
            SQLiteConnection conn = null;
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return false;
                }
                conn.CreateTable<AppSettings>();

                List<AppSettings> list;
                list = conn.Query<AppSettings>(AppResources.GETAPPSETTINGS);
                if (list.Count() == 0)
                {
                    return false;
                }


                return list[0].AmaZonAds;


            }
            catch (Exception exx)
            {
                return false;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Reads the GoogleAds flag only; the start time for those ads comes from
        /// GoogleAdsStartFrom, which opens its own connection.
        /// </summary>
        public static bool IsGoogleAdsEnabled()
        {
            SQLiteConnection conn = null;
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return false;
                }
                conn.CreateTable<AppSettings>();

                List<AppSettings> list;
                list = conn.Query<AppSettings>(AppResources.GETAPPSETTINGS);
                if (list.Count() == 0)
                {
                    return false;
                }


                return list[0].GoogleAds;


            }
            catch (Exception exx)
            {
                return false;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Returns the SystemCountryName written by UpdateLocationAddress. The IsNullOrEmpty check
        /// maps a null column to an empty string, so every path returns a non-null string.
        /// </summary>
        public static string GetSystemCountryName()
        {
            SQLiteConnection conn = null;
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return "";
                }
                var i = conn.CreateTable<AppSettings>();

                List<AppSettings> list;
                list = conn.Query<AppSettings>(AppResources.GETAPPSETTINGS);
                if (list.Count() == 0)
                {
                    return "";
                }

                if (string.IsNullOrEmpty(list[0].SystemCountryName) == false)
                {
                    return list[0].SystemCountryName;
                }
                return "";

            }
            catch (Exception exx)
            {
                return "";
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Returns what SaveTempDataString last stored in tempsave, with null turned into an empty
        /// string. The text is passed through without parsing.
        /// </summary>
        public static string GetTempString()
        {
            SQLiteConnection conn = null;
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return "";
                }
                conn.CreateTable<AppSettings>();

                List<AppSettings> list;
                list = conn.Query<AppSettings>(AppResources.GETAPPSETTINGS);
                if (list.Count() == 0)
                {
                    return "";
                }

                if (string.IsNullOrEmpty(list[0].tempsave) == false)
                {
                    return list[0].tempsave;
                }
                return "";

            }
            catch (Exception exx)
            {
                return "";
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Same steps as GetSystemCountryName, applied to the RegionName column that
        /// UpdateLocationAddress fills.
        /// </summary>
        public static string GetSystemRegionName()
        {
            SQLiteConnection conn = null;
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return "";
                }
                var i = conn.CreateTable<AppSettings>();

                List<AppSettings> list;
                list = conn.Query<AppSettings>(AppResources.GETAPPSETTINGS);
                if (list.Count() == 0)
                {
                    return "";
                }

                if (string.IsNullOrEmpty(list[0].RegionName) == false)
                {
                    return list[0].RegionName;
                }
                return "";

            }
            catch (Exception exx)
            {
                return "";
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Same steps as GetSystemCountryName, applied to the City column that
        /// UpdateLocationAddress fills.
        /// </summary>
        public static string GetSystemCityName()
        {
            SQLiteConnection conn = null;
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return "";
                }
                var i = conn.CreateTable<AppSettings>();

                List<AppSettings> list;
                list = conn.Query<AppSettings>(AppResources.GETAPPSETTINGS);
                if (list.Count() == 0)
                {
                    return "";
                }

                if (string.IsNullOrEmpty(list[0].City) == false)
                {
                    return list[0].City;
                }
                return "";

            }
            catch (Exception exx)
            {
                return "";
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Same steps as GetSystemCountryName, applied to the ZipCode column that
        /// UpdateLocationAddress fills.
        /// </summary>
        public static string GetSystemZipCode()
        {
            SQLiteConnection conn = null;
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return "";
                }
                var i = conn.CreateTable<AppSettings>();

                List<AppSettings> list;
                list = conn.Query<AppSettings>(AppResources.GETAPPSETTINGS);
                if (list.Count() == 0)
                {
                    return "";
                }

                if (string.IsNullOrEmpty(list[0].ZipCode) == false)
                {
                    return list[0].ZipCode;
                }
                return "";

            }
            catch (Exception exx)
            {
                return "";
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
        }


        /// <summary>
        /// Stores the newest version name and the availability flag together in one Update. When no
        /// AppSettings row exists, the write is skipped and OK is still returned, so OK means no
        /// exception occurred, not that a row changed.
        /// </summary>
        public static int UpdateLatestVersionName(string LVersion,bool IsNewVer)
        {
            SQLiteConnection conn = null;
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return AppResources.ERRORSTATE;
                }
                var i = conn.CreateTable<AppSettings>();

                List<AppSettings> list;
                list = conn.Query<AppSettings>(AppResources.GETAPPSETTINGS);
                if (list.Count() >= 1)
                {
                    list[0].LatestVersionName = LVersion;
                    list[0].IsNewVersionAvailable = IsNewVer;
                    int k = conn.Update(list[0], typeof(AppSettings));
                }

            }
            catch (Exception exx)
            {
                return AppResources.UPDATEFIAL;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }

            return AppResources.OK;
        }

        /// <summary>
        /// Saves both ad flags and the Google start time in one Update. ToUniversalTime treats a
        /// value whose Kind is Unspecified as local and leaves a Utc value unchanged, and
        /// GoogleAdsStartFrom converts the stored time back. As in the other updaters, a missing
        /// row still yields OK.
        /// </summary>
        public static int UpdateAdv(bool displayAmazon, bool displayGoogle, DateTime DisplayGoogleFrom)
        {
            SQLiteConnection conn = null;
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return AppResources.ERRORSTATE;
                }
                var i = conn.CreateTable<AppSettings>();

                List<AppSettings> list;
                list = conn.Query<AppSettings>(AppResources.GETAPPSETTINGS);
                if (list.Count() >= 1)
                {
                    list[0].AmaZonAds = displayAmazon;
                    list[0].GoogleAds = displayGoogle;
                    list[0].GoogleAdsFrom = DisplayGoogleFrom.ToUniversalTime();
                    int k = conn.Update(list[0], typeof(AppSettings));
                }

            }
            catch (Exception exx)
            {
                return AppResources.UPDATEFIAL;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }

            return AppResources.OK; ;
        }

        /// <summary>
        /// Records the running app's build number in installedversion. The build from CommonTools
        /// is converted before the row check, so a conversion that throws, for example on text that
        /// is not an integer, returns UPDATEFIAL even when no row exists.
        /// </summary>
        public static int UpdateInstalledVersion()
        {
            SQLiteConnection conn = null;
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return AppResources.ERRORSTATE;
                }
                var i = conn.CreateTable<AppSettings>();

                List<AppSettings> list;
                list = conn.Query<AppSettings>(AppResources.GETAPPSETTINGS);

                CommonTools ct = new CommonTools();
                int BNum = Convert.ToInt32(ct.GetAppBuild());

                if (list.Count() >= 1)
                {
                    list[0].installedversion = BNum;
                    int k = conn.Update(list[0], typeof(AppSettings));
                }

            }
            catch (Exception exx)
            {
                return AppResources.UPDATEFIAL;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }

            return AppResources.OK;
        }

        /// <summary>
        /// Overwrites tempsave with data unchanged. A null argument is stored as given, and
        /// GetTempString later reports it as an empty string.
        /// </summary>
        public static int SaveTempDataString(string data)
        {
            SQLiteConnection conn = null;
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return AppResources.ERRORSTATE;
                }
                conn.CreateTable<AppSettings>();

                List<AppSettings> list;
                list = conn.Query<AppSettings>(AppResources.GETAPPSETTINGS);
                if (list.Count() >= 1)
                {
                    list[0].tempsave = data;
                    conn.Update(list[0], typeof(AppSettings));
                }

            }
            catch (Exception exx)
            {
                return AppResources.UPDATEFIAL;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }

            return AppResources.OK;
        }

        /// <summary>
        /// Stores the CashTally flag read by IsCashTallyEnabled; with no settings row nothing is
        /// written but OK is returned.
        /// </summary>
        public static int UpdateCashTally(bool enabled)
        {
            SQLiteConnection conn = null;
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return AppResources.ERRORSTATE;
                }
                conn.CreateTable<AppSettings>();

                List<AppSettings> list;
                list = conn.Query<AppSettings>(AppResources.GETAPPSETTINGS);
                if (list.Count() >= 1)
                {
                    list[0].CashTally = enabled;
                    conn.Update(list[0], typeof(AppSettings));
                }

            }
            catch (Exception exx)
            {
                return AppResources.UPDATEFIAL;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }

            return AppResources.OK;
        }
        /// <summary>
        /// Stores the expiry date in UTC. For example, a local time given on a device at UTC+2 is
        /// stored two hours earlier, and GetExpiryDate adds the two hours back when reading.
        /// </summary>
        public static int UpdateExpiryDate(DateTime expirydate)
        {
            SQLiteConnection conn = null;
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return AppResources.ERRORSTATE;
                }
                var i = conn.CreateTable<AppSettings>();

                List<AppSettings> list;
                list = conn.Query<AppSettings>(AppResources.GETAPPSETTINGS);
                if (list.Count() >= 1)
                {
                    list[0].ProductExpiryDate = expirydate.ToUniversalTime();
                    int k = conn.Update(list[0], typeof(AppSettings));
                }

            }
            catch (Exception exx)
            {
                return AppResources.UPDATEFIAL;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }

            return AppResources.OK;
        }

        /// <summary>
        /// Marks a successful server contact by stamping the current time in UTC and resetting
        /// ServerComFailureTimes to 0. Together with UpdateServerCommunicationFailed, this makes
        /// the counter hold the number of failures since the last success.
        /// </summary>
        public static int UpdateServerCommunicated()
        {
            SQLiteConnection conn = null;
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return AppResources.ERRORSTATE;
                }
                var i = conn.CreateTable<AppSettings>();

                List<AppSettings> list;
                list = conn.Query<AppSettings>(AppResources.GETAPPSETTINGS);
                if (list.Count() >= 1)
                {
                    list[0].LastSerVerCommunicatedOn = DateTime.Now.ToUniversalTime();
                    list[0].ServerComFailureTimes = 0;
                    int k = conn.Update(list[0], typeof(AppSettings));
                }

            }
            catch (Exception exx)
            {
                return AppResources.UPDATEFIAL;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }

            return AppResources.OK;

        }

        /// <summary>
        /// Adds one to ServerComFailureTimes by reading the row, incrementing and updating it. For
        /// example, a stored count of 2 becomes 3, and the next UpdateServerCommunicated sets it
        /// back to 0.
        /// </summary>
        public static int UpdateServerCommunicationFailed()
        {
            SQLiteConnection conn = null;
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return AppResources.ERRORSTATE;
                }
                var i = conn.CreateTable<AppSettings>();

                List<AppSettings> list;
                list = conn.Query<AppSettings>(AppResources.GETAPPSETTINGS);
                if (list.Count() >= 1)
                {
                    list[0].ServerComFailureTimes = list[0].ServerComFailureTimes + 1;
                    int k = conn.Update(list[0], typeof(AppSettings));
                }

            }
            catch (Exception exx)
            {
                return AppResources.UPDATEFIAL;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }

            return AppResources.OK;

        }

        /// <summary>
        /// Returns the last successful contact time in local time. No connection, an empty table
        /// and an exception all return the same fixed date, which is also the ProductExpiryDate
        /// that a newly seeded settings row receives.
        /// </summary>
        public static DateTime GetLastSerVerCommunicatedOn()
        {
            SQLiteConnection conn = null;
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return new DateTime(2014, 12, 12, 0, 0, 0);
                }
                var i = conn.CreateTable<AppSettings>();

                List<AppSettings> list;
                list = conn.Query<AppSettings>(AppResources.GETAPPSETTINGS);
                if (list.Count() == 0)
                {

                    return new DateTime(2014, 12, 12, 0, 0, 0);
                }

                DateTime d = list[0].LastSerVerCommunicatedOn;
                return list[0].LastSerVerCommunicatedOn.ToLocalTime();


            }
            catch (Exception exx)
            {
                return new DateTime(2014, 12, 12, 0, 0, 0);
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Returns the failure count since the last success. Any failure returns 0, the same value
        /// a freshly reset counter holds.
        /// </summary>
        public static int GetServerComFailedTimes()
        {
            SQLiteConnection conn = null;
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return 0;
                }
                var i = conn.CreateTable<AppSettings>();

                List<AppSettings> list;
                list = conn.Query<AppSettings>(AppResources.GETAPPSETTINGS);
                if (list.Count() == 0)
                {
                    return 0;
                }
                return list[0].ServerComFailureTimes;


            }
            catch (Exception exx)
            {
                return 0;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Counts the whole days since the last successful server contact by comparing local now
        /// with the stored UTC time converted to local. No connection, an empty table or an
        /// exception return 0, the same as a contact less than a day ago.
        /// </summary>
        public static int DaysBeforeLastServerCommunicated()
        {
            SQLiteConnection conn = null;
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return 0;
                }
                var i = conn.CreateTable<AppSettings>();

                List<AppSettings> list;
                list = conn.Query<AppSettings>(AppResources.GETAPPSETTINGS);
                if (list.Count() == 0)
                {

                    return 0;
                }

                DateTime d = list[0].LastSerVerCommunicatedOn;
                DateTime ToDay = DateTime.Now;
                TimeSpan t = ToDay - (list[0].LastSerVerCommunicatedOn.ToLocalTime());
                // The cast truncates toward zero. For example, 2 days 23 hours is about 2.96
                // TotalDays and returns 2, and a stored time 5 hours ahead of now is about -0.21
                // and returns 0.
                return (int)(t.TotalDays);


            }
            catch (Exception exx)
            {
                return 0;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
        }
        /// <summary>
        /// Reports true until an AppSettings row exists, and also when the connection or the query
        /// fails, so an error counts as a first run. The row is inserted by GetCountryName or
        /// GetDenominations, after which this returns false.
        /// </summary>
        public static bool IsFirstRun()
        {
            SQLiteConnection conn = null;
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return true;
                }
                conn.CreateTable<AppSettings>();

                List<AppSettings> list;
                list = conn.Query<AppSettings>(AppResources.GETAPPSETTINGS);
                if (list.Count() == 0)
                {
                    return true;
                }

                return false;

            }
            catch (Exception exx)
            {
                return true;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Returns the stored CountryName, or null when none is stored, when there is no
        /// connection, or on an exception. With an empty table it first seeds the single settings
        /// row and still returns null, so only the next call reads that row.
        /// </summary>
        public static string GetCountryName()
        {
            SQLiteConnection conn = null;
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return null;
                }
                conn.CreateTable<AppSettings>();

                List<AppSettings> list;
                list = conn.Query<AppSettings>(AppResources.GETAPPSETTINGS);
                if (list.Count() == 0)
                {
                   // The seeded row gets ID 1, IsFirstRun false, the default note and coin lists
                   // and a fixed ProductExpiryDate. The Insert result is not read, and an
                   // exception from it returns null through the catch.
                   conn.Insert(new AppSettings()
                    {
                        ID = 1,
                        IsFirstRun = false,
                        NotesRenvevel = AppResources.NOTES_CALC_DEFAULT,
                        CoinsRenvevel = AppResources.COINS_CALC_DEFAULT,
                        ProductExpiryDate = new DateTime(2014, 12, 12, 0, 0, 0)
                    });

                    return null;
                }
                // A null or empty CountryName skips this return and leaves the try, so execution
                // reaches the final return null after the finally has closed the connection.
                if (string.IsNullOrEmpty(list[0].CountryName) == false)
                {
                    return list[0].CountryName;
                }
               
            }
            catch (Exception exx)
            {
                return null;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }

            return null;
        }

        /// <summary>
        /// Writes the country name with SQL text built from two resource fragments placed around
        /// the name. Null or empty input returns ARGUMENT_EXCEPTION before any connection is
        /// opened.
        /// </summary>
        public static int SaveCountryname(string CName)
        {
            if (string.IsNullOrEmpty(CName))
            {
                return AppResources.ARGUMENT_EXCEPTION;
            }
            SQLiteConnection conn = null;
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return AppResources.STORING_COUNTRY_FAILED;
                }

                conn.CreateTable<AppSettings>();

                // Single quotes are doubled so the name stays one SQL string literal; for example,
                // a'b becomes a''b. The statement runs through Query and its result is discarded,
                // so OK only means no exception was thrown.
                conn.Query<AppSettings>(AppResources.UPDCOUNTRYNAME_1 + CName.Replace("'", "''") + AppResources.UPDCOUNTRYNAME_2);
               
            }
            catch
            {
                return AppResources.STORING_COUNTRY_FAILED;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
            return AppResources.OK;
        }

        /// <summary>
        /// Returns every row the GETDENOMINATIONLIST query yields as an array. An empty result, a
        /// missing connection and an exception all return null, so callers never receive an empty
        /// array.
        /// </summary>
        public static Denomination[] GetCalcRecordList()
        {
            SQLiteConnection conn = null;
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return null;
                }
                conn.CreateTable<Denomination>();

                List<Denomination> list;
                list = conn.Query<Denomination>(AppResources.GETDENOMINATIONLIST);
                if (list.Count() > 0)
                {
                    return list.ToArray();
                }

            }
            catch (Exception exx)
            {
                return null;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
            return null;
        }

        /// <summary>
        /// Joins the note and coin values into two separator-delimited strings and stores them in
        /// the settings row through one of four SQL texts, chosen by which lists are present. It
        /// then deletes every Denomination row.
        /// </summary>
        public static int SaveDenominations(int[] n,int[] c)
        {
            SQLiteConnection conn = null;
            string nots = null; string coins = null;
            // A null array and an empty one behave alike: the loop does not run and the string
            // stays null. For example, n of 100, 50, 20 yields "100", COMMA, "50", COMMA, "20"
            // with no trailing separator, because the first value is assigned and skips the
            // separator step.
            if (n != null)
            {
                foreach (int i in n)
                {
                    if (nots == null)
                    {
                        nots = i.ToString();
                        continue;
                    }
                    nots = nots + AppResources.COMMA + i.ToString();
                }
            }
            if (c != null)
            {
                foreach (int i in c)
                {
                    if (coins == null)
                    {
                        coins = i.ToString();
                        continue;
                    }
                    coins = coins + AppResources.COMMA + i.ToString();
                }
            }
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return AppResources.STORING_COUNTRY_FAILED;
                }
                conn.CreateTable<AppSettings>();
                // Both lists present uses fragments 1, 2 and 3 around the two strings; neither
                // present runs statement 4 alone; notes only uses 1 and 5; coins only uses 6 and
                // 3.
                if (nots != null && coins != null)
                {
                    conn.Query<AppSettings>(AppResources.SAVEDENUPDSTATEMENT_1 + nots
                        + AppResources.SAVEDENUPDSTATEMENT_2 + coins + AppResources.SAVEDENUPDSTATEMENT_3);
                }
                else if(nots == null && coins == null)
                {
                    conn.Query<AppSettings>(AppResources.SAVEDENUPDSTATEMENT_4);
                }
                else if (nots != null)
                {
                    conn.Query<AppSettings>(AppResources.SAVEDENUPDSTATEMENT_1 + nots + AppResources.SAVEDENUPDSTATEMENT_5);
                }
                else if(coins != null)
                {
                    conn.Query<AppSettings>(AppResources.SAVEDENUPDSTATEMENT_6 + coins + AppResources.SAVEDENUPDSTATEMENT_3);
                }
                // This runs after the settings update and inside the same try. If that update
                // throws, the saved records stay in place; on success every saved record is
                // removed.
                conn.DeleteAll<Denomination>();
            }
            catch
            {
                return AppResources.STORING_COUNTRY_FAILED;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
            return AppResources.OK;
        }

        /// <summary>
        /// On success, returns Execute's count of affected rows, which is 0 when no row matches,
        /// rather than OK. A null id becomes an empty string, and single quotes are doubled before
        /// the id is placed between the two SQL fragments.
        /// </summary>
        public static int DeleteRecord(string id)
        {
            SQLiteConnection conn = null;
           
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return AppResources.ERRORSTATE;
                }
                return conn.Execute(AppResources.DELETERECORDSTR + (id ?? "").Replace("'", "''")
                        + AppResources.DELETERECORDSTT);



            }
            catch 
            {
                return AppResources.COUNTRYNAMEUPDTFAILD;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
           
        }

        /// <summary>
        /// Removes every Denomination row without first calling CreateTable. If that table was
        /// never created, DeleteAll throws and COUNTRYNAMEUPDTFAILD is returned.
        /// </summary>
        public static int DeleteAllDenomiations()
        {
            SQLiteConnection conn = null;
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return AppResources.STORING_COUNTRY_FAILED;
                }
                conn.DeleteAll<Denomination>();

            }
            catch
            {
                return AppResources.COUNTRYNAMEUPDTFAILD;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
            return AppResources.OK;
        }

        /// <summary>
        /// Inserts one Denomination row holding the record text and the optional title and amount.
        /// The ID comes from GetUniqueID, and CreatedOn and LastModifiedOn are both stamped with
        /// the current time in UTC.
        /// </summary>
        public static int SaveCalcRecord(string record,string title="",long Amt=0)
        {
            SQLiteConnection conn = null;
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return AppResources.STORING_COUNTRY_FAILED;
                }
                conn.CreateTable<Denomination>();
                int j = conn.Insert(new Denomination()
                {
                    ID = GetUniqueID(),
                    RenvevelList = record,
                    CreatedOn = DateTime.Now.ToUniversalTime(),
                    LastModifiedOn = DateTime.Now.ToUniversalTime(),
                    Title = title,
                    Amount=Amt
                });
                // Insert returns the number of rows added. Any other count than 1 is reported as
                // STORING_RECORD_FAILD, and so is any exception from the insert.
                if (j != 1)
                {
                    return AppResources.STORING_RECORD_FAILD;
                }

            }
            catch (Exception exx)
            {
                return AppResources.STORING_RECORD_FAILD;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
            return AppResources.OK;
        }

        /// <summary>
        /// Parses the stored note and coin lists into int arrays with
        /// AppSettings.ExtractDenominations and returns OK; an empty column gives a null array.
        /// Both out parameters are assigned on every path and are null everywhere except the OK
        /// path.
        /// </summary>
        public static int GetDenominations(out int[] n,out int[] c)
        {
            SQLiteConnection conn = null;
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    n = null; c = null;
                    return AppResources.ERRORSTATE;
                }
                conn.CreateTable<AppSettings>();
                List<AppSettings> list;
                list = conn.Query<AppSettings>(AppResources.GETAPPSETTINGS);
                // With no settings row, this seeds the same default row as GetCountryName. A
                // successful Insert reports 1, so the usual result is NORECORD with both arrays
                // null, and the defaults are parsed only on the next call. If Insert returns 0,
                // the code falls to the end and returns EXCEPTION.
                if (list.Count() == 0)
                {
                    int j=conn.Insert(new AppSettings()
                    {
                        ID = 1,
                        IsFirstRun = false,
                        NotesRenvevel = AppResources.NOTES_CALC_DEFAULT,
                        CoinsRenvevel = AppResources.COINS_CALC_DEFAULT,
                        ProductExpiryDate = new DateTime(2014, 12, 12, 0, 0, 0)
                    });
                    if (j != 0)
                    {
                        n = null; c = null;
                        return AppResources.NORECORD;
                    }

                }
                else
                {
                    if (string.IsNullOrEmpty(list[0].NotesRenvevel) == false)
                    {
                        n = list[0].ExtractDenominations(list[0].NotesRenvevel);
                    }
                    else
                    {
                        n = null;
                    }

                    if (string.IsNullOrEmpty(list[0].CoinsRenvevel) == false)
                    {
                        c = list[0].ExtractDenominations(list[0].CoinsRenvevel);
                    }
                    else
                    {
                        c = null;
                    }

                    return AppResources.OK;
                }

            }
            catch (Exception exx)
            {
                n = null; c = null;
                return AppResources.EXCEPTION;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }

            n = null; c = null;
            return AppResources.EXCEPTION;
        }

        /// <summary>
        /// Counts rows by loading the GETDENONUMRECORDCOUNT result into a list and taking its
        /// length. 0 stands for no rows as well as for any failure.
        /// </summary>
        public static int GetDenominationRecordCount()
        {
            SQLiteConnection conn = null;
            try
            {
                conn = DependencyService.Get<IDataBase>(DependencyFetchTarget.NewInstance).DBConnect(AppResources.GETDBIDENTIFIER);
                if (conn == null)
                {
                    return 0;
                }
                conn.CreateTable<Denomination>();

                List<Denomination> list;
                list = conn.Query<Denomination>(AppResources.GETDENONUMRECORDCOUNT);
                return list.Count();

            }
            catch (Exception exx)
            {
                return 0;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
        }
        /// <summary>
        /// Builds an ID string from the current local time as day, month, year, hour, minute,
        /// second and millisecond, concatenated without separators.
        /// </summary>
        public static string GetUniqueID()
        {
            string num = "";
            // Now is read again before each field, so the parts come from successive readings of
            // the clock.
            DateTime d = System.DateTime.Now;
            num = num + d.Day.ToString("D2");
            d = System.DateTime.Now;
            num = num + d.Month.ToString("D2");
            d = System.DateTime.Now;
            num = num + d.Year.ToString("D2");
            d = System.DateTime.Now;
            num = num + d.Hour.ToString("D2");
            d = System.DateTime.Now;
            num = num + d.Minute.ToString("D2");
            d = System.DateTime.Now;
            num = num + d.Second.ToString("D2");
            d = System.DateTime.Now;
            // D2 only pads to at least two digits, so the year keeps four digits and milliseconds
            // from 100 to 999 keep three; for example, 7 ms gives "07" and 123 ms gives "123",
            // making the whole ID 16 or 17 characters.
            num = num + d.Millisecond.ToString("D2");
            num = num.Replace(AppResources.DOT, AppResources.EMPTYSTRING);
            return num;
        }

    }
}
