// Stand-in for Plugin.Share / Xam.Plugin.Share (not served by any registry): the share sheet.
// What the app shares is kept for the host to read.
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Share.Abstractions;

namespace Plugin.Share
{
    public static class CrossShare
    {
        public static ShareImplementation Current { get; } = new ShareImplementation();
    }

    public class ShareImplementation
    {
        public readonly List<ShareMessage> Shared = new List<ShareMessage>();

        public Task<bool> Share(ShareMessage message, ShareOptions options = null)
        {
            Shared.Add(message);
            return Task.FromResult(true);
        }
    }
}

namespace Plugin.Share.Abstractions
{
    public class ShareMessage
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public string Url { get; set; }
    }

    public class ShareOptions
    {
    }
}
