/*
 * Describes a settings record stored as a SQLite table through sqlite-net attributes, with the
 * primary key on ID and length caps on text columns. It covers first-run state, location, ad unit
 * IDs, and sync and server-contact timestamps. Its one method, ExtractDenominations, turns
 * comma-separated text of whole numbers into an Int32 array, dropping empty segments and returning
 * null when nothing is left.
 */
using System;
using SQLite;
namespace RenneLor
{
    public class AppSettings
    {
        public AppSettings()
        {
        }
        /// <summary>
        /// ID is the table's primary key, so rows of this settings table are identified by this
        /// value.
        /// </summary>
        [PrimaryKey()]
        public int ID { get; set; }
        public bool IsFirstRun { get; set; }
        [MaxLength(100)]
        public string tempsave{ get; set; }
        public int installedversion { get; set; }

        [MaxLength(100)]
        public string AppPassWord { get; set; }
        [MaxLength(100)]
        public string SystemCountryName { get; set; }
        [MaxLength(100)]
        public string RegionName { get; set; }
        [MaxLength(100)]
        public string City { get; set; }
        [MaxLength(50)]
        public string ZipCode { get; set; }


        public string LatestVersionName { get; set; }
        public bool IsNewVersionAvailable { get; set; }
        public bool AmaZonAds { get; set; }

        public bool GoogleAds { get; set; }
        public DateTime GoogleAdsFrom { get; set; }
        [MaxLength(200)]
        public string AdMobIntID { get; set; }
        [MaxLength(200)]
        public string AdMobIntBanner1ID { get; set; }
        [MaxLength(200)]
        public string AdMobIntBanner2ID { get; set; }
        [MaxLength(200)]
        public string AdMobIntBanner3ID { get; set; }
        [MaxLength(200)]
        public string AdMobIntInterstitial1ID { get; set; }
        [MaxLength(200)]
        public string AdMobIntInterstitialVideo1ID { get; set; }



        public DateTime AppPasswordModifiedOn { get; set; }

        [MaxLength(100)]
        public string MelsaTecUserID { get; set; }
        [MaxLength(100)]
        public string MelsaTecUserPassWord { get; set; }
        public DateTime ProductExpiryDate { get; set; }
        public DateTime SyncUpto { get; set; }
        public DateTime LastSyncOn { get; set; }
        [MaxLength(100)]
        public string Location { get; set; }
        [MaxLength(100)]
        public string CountryName { get; set; }
        public DateTime LastSerVerCommunicatedOn { get; set; }
        public int ServerComFailureTimes { get; set; }
        public DateTime LastLocationCapturedOn { get; set; }

        [MaxLength(100)]
        public string NotesRenvevel { get; set; }
        [MaxLength(100)]
        public string CoinsRenvevel { get; set; }
        public bool CashTally { get; set; }

        /// <summary>
        /// Splits on commas and converts each non-empty piece with Convert.ToInt32, so a piece that
        /// is not a whole number throws instead of being skipped; for example "500,,100," gives
        /// [500, 100].
        /// </summary>
        public Int32[] ExtractDenominations(String s)
        {
            
            Int32[] vals;
            // Null, empty text, or text made only of commas such as ",," yields null rather than
            // an empty array.
            if((s==null)||(s.Replace(",","")==""))
            {
                return null;
            }
            else
            {
                System.Collections.Generic.List<string> vl = new System.Collections.Generic.List<string>();

                String dn;
                int fpos = 0;
                // Each pass cuts off the text before the first comma along with the comma itself,
                // so leading or consecutive commas produce empty pieces that the length check
                // drops.
                while (s.IndexOf(",") != -1)
                {
                    fpos = s.IndexOf(",");
                    dn = s.Substring(0, fpos);
                    if(dn.Length >0)
                    {
                        vl.Add(dn.Replace(",",""));
                    }
                    s = s.Substring(fpos+1);
                }
                // Whatever follows the last comma is the final piece; a trailing comma leaves it
                // empty and nothing is added.
                if(s.Length > 0)
                {
                    vl.Add(s);
                }
                int valcount = vl.Count;
                if(valcount > 0)
                {
                    vals = new Int32[valcount];
                    for(int i=0;i<valcount;i=i+1)
                    {
                        vals[i] = Convert.ToInt32(vl[i]);
                    }
                    return vals;
                }
            }
            return null;
        }
    }
}
