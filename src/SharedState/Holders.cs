/*
 * Process-wide static slots that let other code share one object, easing, int array, denomination
 * array, set of share options, SQLite connection and string without passing them around.
 */
namespace App.SharedState
{
    internal sealed class ObjectHolder
    {
        internal static object Value;
    }

    internal sealed class EasingHolder
    {
        internal static Xamarin.Forms.Easing Easing;
    }

    internal sealed class IntArrayHolder
    {
        internal static int[] Numbers;
    }

    internal sealed class DenominationHolder
    {
        internal static RenneLor.Denomination[] Denominations;
    }

    internal sealed class ShareOptionsHolder
    {
        internal static Plugin.Share.Abstractions.ShareOptions Options;
    }

    internal sealed class DatabaseHolder
    {
        internal static SQLite.SQLiteConnection Connection;
    }

    internal sealed class TextHolder
    {
        /// <summary>
        /// Holds en-US until some code assigns another value.
        /// </summary>
        internal static string Text = "en-US";
    }
}
