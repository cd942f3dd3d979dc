using System.IO;
using RenneLor.Droid;
using SQLite;

[assembly: Xamarin.Forms.Dependency(typeof(DataBase))]
namespace RenneLor.Droid
{
    public class DataBase : IDataBase
    {
        /// <summary>
        /// Opens the named SQLite file inside the app's private files directory.
        /// </summary>
        public SQLiteConnection DBConnect(string filename)
        {
            return new SQLiteConnection(Path.Combine(Android.App.Application.Context.FilesDir.AbsolutePath, filename));
        }
    }
}
