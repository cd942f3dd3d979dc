/*
 * Chooses the first page shown at startup from values stored in DATABASE. It first checks how long
 * it has been since the server was last reached and how many server contacts failed, which may
 * open the validation page or start a background validation. Then it compares the installed
 * version with the current build number and checks the stored expiry date, which may open the
 * expired page. If no earlier check set a page, it opens denomination settings on first run and
 * the calculator otherwise. The static fields hold app-wide state that other pages can read and
 * change.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenneLor
{
    public partial class App : Application
    {
        public static string CurrentDenomination = "";       
       
        public static bool IsOpened = false;
        public static bool IsTallyEnabled = false;
        public static long SystemBalance = 0;
        public static string opennedTitle = "";
        public static string opennedID = "";
        public static bool AmazonADEnabled = false;
        public static bool GoogleADEnabled = false;

        public App()
        {
            InitializeComponent();

            int iMinsusfromlastservercommunicated = DATABASE.DaysBeforeLastServerCommunicated();


            // A result over 3650 or a result of -1 leads to the failure-count check; more than
            // three failures sets the validation page and returns, so no later check runs.
            if ((iMinsusfromlastservercommunicated > 3650) || (iMinsusfromlastservercommunicated == -1))
            {
                if (DATABASE.GetServerComFailedTimes() > 3) //if Communicated maximum number of times from backend and failed show serial entry
                {
                    MainPage = new NavigationPage(new AppValidation(true));
                    return;
                }
            }


            // Results from 2 to 8 create a validation object on a background task after a 3 ms
            // delay; startup does not wait for it and goes on to choose a page.
            if ((iMinsusfromlastservercommunicated > 1) && (iMinsusfromlastservercommunicated < 9))
            {
                Task task = Task.Factory.StartNew(async () =>
                {
                    await Task.Delay(3);
                    new AppValidation(false);

                });



            }


            CommonTools commonTools = new CommonTools();

            // The build string must parse as an integer, or Convert.ToInt32 throws here; that
            // includes the error text GetAppBuild returns on failure.
            int currentversion = Convert.ToInt32(commonTools.GetAppBuild());


            if (DATABASE.GetInstalledVersion() == currentversion)
            {
                // The expiry check runs only when the stored installed version equals this build.
                DateTime tmExpiry = DATABASE.GetExpiryDate();

                if (Convert.ToInt32((new DateTime(2020, 1, 1) - tmExpiry).TotalDays) != 0)
                {
                    if (Convert.ToInt32((new DateTime(2020, 10, 31) - tmExpiry).TotalDays) != 9)
                    {
                        // A negative gap also counts as under 30 days: an expiry 10 days in the
                        // past gives -10, so the expired page is shown.
                        if ((tmExpiry - DateTime.Now).TotalDays < 30)
                        {
                            MainPage = new NavigationPage(new AppVersionExpired());
                            return;
                        }

                    }
                }
            }

            if (DATABASE.IsFirstRun())
            {
                MainPage = new NavigationPage( new DenominationSettings(true));
            }
            else
            {
                MainPage = new NavigationPage(new MasterDetailedCalc());
            }

        }
      

        /// <summary>
        /// Maps the running platform to its production product ID; any other platform gets an empty
        /// string.
        /// </summary>
        public static string GetProductID()
        {
            if (Device.RuntimePlatform == Messages.Android)
            {
                return Messages.strProductionAndroid; //Production
            }
            else if (Device.RuntimePlatform == Messages.iOS)
            {
                return Messages.strProductioniOS;
            }
            else if (Device.RuntimePlatform == Messages.windows || Device.RuntimePlatform == Messages.uwp)
            {
                return Messages.strProductionWindows; //Production WIndows 
            }
            else
                return "";
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
