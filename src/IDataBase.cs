/*
 * Contract for platform code that opens a SQLite connection for a filename.
 */
using SQLite;

namespace RenneLor
{
    public interface IDataBase
    {
        SQLiteConnection DBConnect(string filename);
    }
}
