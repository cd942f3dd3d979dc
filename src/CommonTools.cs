/*
 * Wraps the connectivity and device-info plugins in getters that catch errors instead of throwing.
 * The connectivity checks return false on an exception, and the device and app queries return the
 * Messages.strError text. Each constructor call adds another handler, whose body is empty, to the
 * shared CrossConnectivity change event. The class also maps the runtime platform to a product ID.
 * App and MelsaTecAds create a new instance each time they use it.
 */
using Plugin.Connectivity;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Plugin.DeviceInfo;
using System.Net.Http;
using System.Security;
using System.Net.Sockets;
using Plugin.Connectivity.Abstractions;

namespace RenneLor
{
    internal sealed class CommonTools
    {

        public CommonTools()
        {

            CrossConnectivity.Current.ConnectivityChanged += Current_ConnectivityChanged;
        }

        void Current_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
        }


        /// <summary>
        /// Reads the plugin's current state once; false covers both "offline" and "plugin threw".
        /// </summary>
        internal bool IsConnected()
        {
            try
            {


                return CrossConnectivity.Current.IsConnected;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Contains no await, so the returned task is already complete with the same value
        /// IsConnected would give.
        /// </summary>
        internal async Task<bool> IsConnectedasync()
        {
            try
            {
                return CrossConnectivity.Current.IsConnected;
            }
            catch (Exception ex)
            {
                return false;
            }
        }


        /// <summary>
        /// Uses the same platform-to-ID mapping as App.GetProductID; an unrecognized platform
        /// yields an empty string.
        /// </summary>
        internal string GetProductID()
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







        /// <summary>
        /// A failure returns the error message as an ordinary string, so callers must compare
        /// against Messages.strError to tell it from a real ID.
        /// </summary>
        internal string GetDeviceID()
        {
            try
            {
                return CrossDeviceInfo.Current.Id;
            }
            catch
            {
                return Messages.strError;
            }

        }

        internal string GetDeviceName()
        {
            try
            {
                return CrossDeviceInfo.Current.DeviceName;
            }
            catch
            {
                return Messages.strError;
            }
        }

        internal string GetDeviceModel()
        {
            try
            {
                return CrossDeviceInfo.Current.Model;
            }
            catch
            {
                return Messages.strError;
            }
        }

        internal string GetDeviceManufacturer()
        {
            try
            {
                return CrossDeviceInfo.Current.Manufacturer;
            }
            catch
            {
                return Messages.strError;
            }

        }

        internal string GetDeviceOSVersion()
        {
            try
            {
                return CrossDeviceInfo.Current.Version;
            }
            catch
            {
                return Messages.strError;
            }
        }

        internal string GetAppVersion()
        {
            try
            {
                return CrossDeviceInfo.Current.AppVersion;
            }
            catch
            {
                return Messages.strError;
            }
        }

        /// <summary>
        /// App converts this value with Convert.ToInt32, so the error string returned on failure
        /// would not parse there.
        /// </summary>
        internal string GetAppBuild()
        {
            try
            {
                return CrossDeviceInfo.Current.AppBuild;
            }
            catch
            {
                return Messages.strError;
            }
        }


    }



}
