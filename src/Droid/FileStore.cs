/*
 * Android IFileStore registered through the Xamarin.Forms dependency attribute; GetFilePath joins
 * the external storage root's absolute path with a name fetched from ResourceStore.
 */
using System;
using System.IO;
using RenneLor.Droid;
using App.SharedState;

[assembly: Xamarin.Forms.Dependency(typeof(FileStore))]
namespace RenneLor.Droid
{
    public class FileStore : IFileStore
    {

        public FileStore()
        {
            
        }
        public string GetFilePath()
        {
            return Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, ResourceStore.cu(22599));
        }
    }
}
