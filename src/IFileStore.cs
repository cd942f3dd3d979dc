/*
 * Contract for platform code that returns a file path; FileStore implements it.
 */
namespace RenneLor
{
    public interface IFileStore
    {
        string GetFilePath();
    }
}
