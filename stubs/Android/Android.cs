// Stand-in for the Android API (Xamarin.Android, not served by any registry): the calls of the app's Android classes.
// Started intents are kept for the host to read; the device's storage is a folder of this machine.
using System;
using System.Collections.Generic;
using System.IO;

namespace Android.App
{
    public class Application
    {
        /// <summary>The phone's storage on this machine; a host may point it elsewhere.</summary>
        public static string DeviceFolder = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "RenneLor-device");

        public static Content.Context Context { get; } = new Content.Context();
    }
}

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        ClearTop = 0x04000000,
        NewTask = 0x10000000,
    }

    public class Context
    {
        /// <summary>Every activity started, for the host to read.</summary>
        public readonly List<Intent> StartedActivities = new List<Intent>();

        public Java.IO.File FilesDir => Java.IO.File.Folder(Path.Combine(App.Application.DeviceFolder, "files"));

        public void StartActivity(Intent intent) => StartedActivities.Add(intent);
    }

    public class Intent
    {
        public Intent(string action) => Action = action;

        public string Action { get; }
        public string Type { get; private set; }
        public ActivityFlags Flags { get; private set; }
        public Dictionary<string, object> Extras { get; } = new Dictionary<string, object>();

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent("android.intent.action.CHOOSER");
            chooser.PutExtra("android.intent.extra.INTENT", target);
            chooser.PutExtra("android.intent.extra.TITLE", title);
            return chooser;
        }

        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent PutExtra(string name, object value)
        {
            Extras[name] = value;
            return this;
        }
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string uriString;

        Uri(string uriString) => this.uriString = uriString;

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => uriString;
    }
}

namespace Android.OS
{
    public static class Environment
    {
        public static Java.IO.File ExternalStorageDirectory => Java.IO.File.Folder(Path.Combine(App.Application.DeviceFolder, "sdcard"));
    }
}

namespace Java.IO
{
    public class File
    {
        public File(string path) => AbsolutePath = Path.GetFullPath(path);

        public string AbsolutePath { get; }

        internal static File Folder(string path)
        {
            Directory.CreateDirectory(path);
            return new File(path);
        }
    }
}
