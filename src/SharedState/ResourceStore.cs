namespace App.SharedState
{
    internal sealed class ResourceStore
    {
        /// <summary>
        /// Returns the string stored under a fixed id. An id not listed throws
        /// ArgumentOutOfRangeException rather than returning null, so callers must pass only these
        /// ids.
        /// </summary>
        internal static string cu(int id)
        {
            switch (id)
            {
                case 19655: return "text/plain";
                case 22254: return ".";
                case 22257: return "pdf";
                case 22264: return "png";
                case 22271: return "application/pdf";
                case 22302: return "image/png";
                case 22321: return "application/octetstream";
                case 22368: return "android.intent.action.SEND";
                case 22421: return "android.intent.extra.STREAM";
                case 22476: return "file://";
                case 22491: return "android.intent.extra.TEXT";
                case 22542: return "android.intent.extra.SUBJECT";
                case 22599: return "RenneLor.pdf";
                default: throw new System.ArgumentOutOfRangeException(nameof(id));
            }
        }
    }

    internal sealed class ManifestResources
    {
        /// <summary>
        /// Same lookup for integers. Two ids give 1 and two give Android intent flags, and any
        /// other id throws ArgumentOutOfRangeException.
        /// </summary>
        internal static int cp(int id)
        {
            switch (id)
            {
                case 7890: return 1;
                case 7894: return 0x04000000; // Android's FLAG_ACTIVITY_CLEAR_TOP
                case 7898: return 0x10000000; // Android's FLAG_ACTIVITY_NEW_TASK
                case 7902: return 1;
                default: throw new System.ArgumentOutOfRangeException(nameof(id));
            }
        }
    }
}
