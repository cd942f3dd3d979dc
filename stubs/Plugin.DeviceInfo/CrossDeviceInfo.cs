// Stand-in for Xam.Plugin.DeviceInfo (not served by any registry): reads this machine, and the app's own version
// from the assembly of the running Xamarin.Forms Application (its build is the version's revision, a whole number).
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Plugin.DeviceInfo
{
    public static class CrossDeviceInfo
    {
        public static DeviceInfoImplementation Current { get; } = new DeviceInfoImplementation();
    }

    public class DeviceInfoImplementation
    {
        public string Id => Read("/etc/machine-id") ?? Environment.MachineName;
        public string DeviceName => Environment.MachineName;
        public string Model => Read("/sys/class/dmi/id/product_name") ?? RuntimeInformation.OSArchitecture.ToString();
        public string Manufacturer => Read("/sys/class/dmi/id/sys_vendor") ?? RuntimeInformation.OSDescription;
        public string Version => Environment.OSVersion.Version.ToString();
        public string AppVersion => AppAssemblyVersion.ToString(3);
        public string AppBuild => AppAssemblyVersion.Revision.ToString();

        static Version AppAssemblyVersion =>
            (Xamarin.Forms.Application.Current?.GetType().Assembly ?? Assembly.GetEntryAssembly()).GetName().Version;

        static string Read(string path) => File.Exists(path) ? File.ReadAllText(path).Trim() : null;
    }
}
