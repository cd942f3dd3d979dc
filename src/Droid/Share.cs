/*
 * Android IShare, registered with the Xamarin.Forms dependency service, that builds an intent
 * carrying a message and an optional file, then launches a system chooser from the application
 * context.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using App.SharedState;

[assembly: Xamarin.Forms.Dependency(typeof(RenneLor.Droid.Share))]

namespace RenneLor.Droid
{
    public class Share : IShare
    {
        readonly Context _context;

        public Share()
        {
            _context = global::Android.App.Application.Context;
        }

        public Task Show(string title, string message, string filePath)
        {
            // The extension is the text after the last looked-up separator, shifted by a looked-up
            // offset and lowercased; a null filePath throws here.
            var ext = filePath.Substring(filePath.LastIndexOf(ResourceStore.cu(22254)) + ManifestResources.cp(7890)).ToLower();

            string mimeType = string.Empty;
            // Two known extensions get specific MIME types, and any other extension gets a
            // fallback type.
            if (ext == ResourceStore.cu(22257))
                mimeType = ResourceStore.cu(22271);
            else if (ext == ResourceStore.cu(22264))
                mimeType = ResourceStore.cu(22302);
            else
                mimeType = ResourceStore.cu(22321);

            var intent = new Intent(ResourceStore.cu(22368));
            // With an empty path the intent gets a separate type and no stream extra, only the
            // message.
            if (filePath == string.Empty)
                intent.SetType(ResourceStore.cu(19655));
            else
                intent.SetType(mimeType);

            if (filePath != string.Empty)
                intent.PutExtra(ResourceStore.cu(22421), global::Android.Net.Uri.Parse(ResourceStore.cu(22476) + filePath));

            intent.PutExtra(ResourceStore.cu(22491), message);
            intent.PutExtra(ResourceStore.cu(22542), string.Empty);
            var chooserIntent = Intent.CreateChooser(intent, title ?? string.Empty);
            chooserIntent.SetFlags((ActivityFlags)ManifestResources.cp(7894));
            chooserIntent.SetFlags((ActivityFlags)ManifestResources.cp(7898));
            _context.StartActivity(chooserIntent);
            // No asynchronous work happens, so the returned task is already complete.
            return Task.FromResult(ManifestResources.cp(7902) != 0);
        }
    }
}
